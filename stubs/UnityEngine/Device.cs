// Stand-in for the Unity engine: the application, its storage (PlayerPrefs, Resources) and the
// device's screen and handheld functions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath => EngineHost.dataPath;
		public static void LoadLevel(string name) { EngineHost.Load(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { EngineHost.Load(name, false); return new AsyncOperation(); }
		public static void LoadLevelAdditive(string name) { EngineHost.Load(name, true); }
		public static void Quit() { EngineHost.quit = true; }
		public static void OpenURL(string url) { EngineHost.openedURLs.Add(url); }
	}

	/// <summary>
	/// Reads the Resources folder beside the program: a TextAsset from path.txt, a ScriptableObject
	/// from path.json (fields by name), a Texture2D or Sprite from path.png; null when it is missing.
	/// </summary>
	public static class Resources
	{
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type type)
		{
			string ext = type == typeof(TextAsset) ? ".txt" : typeof(ScriptableObject).IsAssignableFrom(type) ? ".json" : ".png";
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
			if (!File.Exists(file)) return null;
			Object obj = ext == ".txt" ? new TextAsset { text = File.ReadAllText(file) }
				: ext == ".json" ? (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, json)
				: (Object)Activator.CreateInstance(type);
			obj.name = Path.GetFileName(path);
			return obj;
		}
	}

	/// <summary>The device's storage, kept in a file under persistentDataPath and read at first use.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
			: new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		internal static void Reset() { values = null; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static Resolution[] resolutions = new Resolution[0];
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	/// <summary>Vibrations and movies are recorded by EngineHost.</summary>
	public static class Handheld
	{
		public static void Vibrate() { EngineHost.vibrations++; }
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { EngineHost.movies.Add(path); }
	}
}
