using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game's managers are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds what the scenes would hold.</summary>
static class Host
{
	/// <summary>A fresh install started as the game starts: the Data scene's objects, one frame.</summary>
	public static DataManager Start()
	{
		EngineHost.Reset(Directory.CreateTempSubdirectory().FullName);
		return Data();
	}

	/// <summary>The program started again on the same storage.</summary>
	public static DataManager Restart()
	{
		EngineHost.Reset(Application.persistentDataPath);
		return Data();
	}

	/// <summary>The Data scene built again, as after the game's own reload of "Data".</summary>
	public static DataManager Data()
	{
		Scenes.BuildData();
		EngineHost.Frame();
		return DataManager.Instance;
	}

	public static T Add<T>(string name = "obj") where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>A component on a hidden object, so that OnEnable waits for the fields to be set.</summary>
	public static T AddHidden<T>(string name = "obj") where T : Component, new() => Hidden(name).AddComponent<T>();

	public static GameObject Hidden(string name = "obj")
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	public static GameObject Child(GameObject parent, string name = "child")
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	public static string Last => EngineHost.loadedLevels[EngineHost.loadedLevels.Count - 1];
}
