// Plays the host's part for the game's start: Unity would load the "Data" scene; this program
// builds the objects that scene holds, steps frames and follows the game to the scenes it loads.
// On "Register" it agrees to the terms and enters the nickname given as the first argument.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>The objects of the "Data" scene.</summary>
	public static void BuildData()
	{
		new GameObject("DataManager").AddComponent<DataManager>();
		GameObject google = new GameObject("GoogleManager");
		google.AddComponent<GoogleManager>();
		google.AddComponent<GoogleEventListener>();
		new GameObject("LobiManager").AddComponent<LobiManager>();
		new GameObject("ShareManager").AddComponent<ShareManager>();
		new GameObject("TempData").AddComponent<TempData>();
		GameObject bgm = new GameObject("BGMData");
		bgm.AddComponent<BGMData>()._bgmSource = bgm.AddComponent<AudioSource>();
		new GameObject("TrophyChecker").AddComponent<TrophyChecker>()._td = Resources.Load<Entity_TrophyData>("Data/Entity_TrophyData");
	}

	/// <summary>The objects of the "Register" scene; the terms, nickname and loading objects start hidden.</summary>
	public static RegisterManager BuildRegister()
	{
		RegisterManager register = new GameObject("RegisterManager").AddComponent<RegisterManager>();
		register.nicknameInputLabel = new GameObject("NicknameLabel").AddComponent<UILabel>();
		register.nicknameInput = new GameObject("NicknameInput").AddComponent<UIInput>();
		register._termsObj = Hidden("Terms");
		register._nicknameSetObj = Hidden("NicknameSet");
		register.loadingObj = Hidden("Loading");
		return register;
	}

	static GameObject Hidden(string name)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}
}

static class Program
{
	static void Main(string[] args)
	{
		string nickname = args.Length > 0 ? args[0] : "";
		Scenes.BuildData();
		EngineHost.Frame();
		for (int handled = 0; handled < EngineHost.loadedLevels.Count; handled++)
		{
			string scene = EngineHost.loadedLevels[handled];
			Console.WriteLine("Scene loaded: " + scene);
			if (scene != "Register") continue;

			RegisterManager register = Scenes.BuildRegister();
			EngineHost.Frame();
			register.TermsAgreement();
			register.nicknameInput.value = register.nicknameInputLabel.text = nickname;
			register.BtnSetNickname();
			EngineHost.Frame();
		}
		Console.WriteLine("Nickname: " + DataManager.Instance.nickName);
	}
}
