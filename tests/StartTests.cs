/*
 * Drives save data, first-scene choice, registration, the settings screen and the text tables
 * through a test host. Each test begins with Host.Start. Host.Restart reloads the data manager, so
 * anything asserted after it must have been saved. EngineHost.loadedLevels records the scene a
 * start opened, and the shared statics (DataManager.Instance, Lobi, EngineHost) make the order of
 * calls within a test matter.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void GameStart_DataManagerLoadsSavedDataAndChoosesTheScene()
	{
		// With no saved agreement a start opens Register; once the agreement is saved, a start
		// opens Menu.
		DataManager dm = Host.Start();
		Assert.Equal(new[] { "Register" }, EngineHost.loadedLevels);

		dm.SaveUseAgreement(true);
		dm.SaveItemData(2, 5);
		dm.SaveTrophyData(3, true);
		// Puzzle pieces go into the dictionary and are then saved as a batch. Stage fields get no
		// save call of their own, yet they are expected back after the restart.
		dm.puzzlePieceData["n_2_1_4"] = true;
		dm.SavePuzzlePieceData();
		dm.array_stage[1][3].medal = 3;
		dm.array_stage[1][3].clearTime = "01:05";
		dm.ChangeNickname("Wolfie");

		dm = Host.Restart();
		Assert.Equal(new[] { "Menu" }, EngineHost.loadedLevels);
		Assert.Equal(5, dm.items[2]);
		Assert.True(dm.trophyData[3]);
		Assert.True(dm.puzzlePieceData["n_2_1_4"]);
		Assert.False(dm.puzzlePieceData["n_2_1_5"]);
		// Stage number 14 maps to array_stage[1][3]: (14 − 1) / 10 = 1 and (14 − 1) % 10 = 3.
		Assert.Equal(3, dm.GetAreaStageData(14).medal);
		Assert.Equal("01:05", dm.GetAreaStageData(14).clearTime);
		Assert.Equal("Wolfie", dm.nickName);

		dm.DeleteData();
		dm = Host.Restart();
		Assert.Equal(new[] { "Register" }, EngineHost.loadedLevels);
		Assert.Equal(0, dm.items[2]);
		Assert.Equal("", dm.nickName);
	}

	[Fact]
	public void DataManager_NewPlayerDefaultsItemSetsAndStageLookups()
	{
		DataManager dm = Host.Start();
		// A new player has ads on, every option enabled, 44 trophy flags and 9 × 3 × 15 = 405
		// puzzle-piece entries.
		Assert.True(dm.onAd && dm.options.bgm && dm.options.sound && dm.options.vibe);
		Assert.Equal(44, dm.trophyData.Length);
		Assert.Equal(9 * 3 * 15, dm.puzzlePieceData.Count);

		// The game-play set adds 2 to slots 0–4 and AddAll adds 1 to all nine slots, giving 3 in
		// slots 0–4 and 1 in slots 5–8. CheckPresentHeart then lifts the −2 in slot 5 to 0.
		dm.SaveItemGamePlaySet(2);
		dm.SaveItemAddAll(1);
		Assert.Equal(new[] { 3, 3, 3, 3, 3, 1, 1, 1, 1 }, dm.items);
		dm.items[5] = -2;
		dm.CheckPresentHeart();
		Assert.Equal(0, dm.items[5]);

		// Area 2, stage 0 gives stage number (2 − 1) × 10 + 0 + 1 = 11. Valid numbers run from 1
		// to 90, and 0 or 91 give null.
		dm.selectArea = 2;
		dm.selectStage = 0;
		Assert.Equal(11, dm.selectStageNumber);
		Assert.Same(dm.array_stage[1][0], dm.GetAreaStageData());
		Assert.Same(dm.array_stage[8][9], dm.GetAreaStageData(90));
		Assert.Null(dm.GetAreaStageData(0));
		Assert.Null(dm.GetAreaStageData(91));

		dm.BuyOffAd();
		Assert.False(Host.Restart().onAd);
	}

	[Fact]
	public void Register_TermsNicknameAndQuit()
	{
		Host.Start();
		RegisterManager register = Scenes.BuildRegister();
		EngineHost.Frame();
		Assert.True(Lobi.profileShown);
		Assert.True(register._termsObj.activeSelf);

		DataManager.Instance.ChangeNickname("Old");
		register.TermsAgreement();
		Assert.False(register._termsObj.activeSelf);
		Assert.True(register._nicknameSetObj.activeSelf);
		Assert.Equal("Old", register.nicknameInputLabel.text);
		Assert.Equal("Old", register.nicknameInput.value);

		// The name is read from the label. A three-letter name is turned away with nickname and
		// scene unchanged, while an accepted one goes to Lobi, shows loading and moves to Menu.
		register.nicknameInputLabel.text = "Abc";
		register.BtnSetNickname();
		Assert.Equal("Old", DataManager.Instance.nickName);
		Assert.Equal("Register", Host.Last);

		register.nicknameInputLabel.text = "Wolfie";
		register.BtnSetNickname();
		Assert.Equal("Wolfie", Lobi.accountName);
		Assert.True(register.loadingObj.activeSelf);
		Assert.Equal("Menu", Host.Last);

		Assert.False(EngineHost.quit);
		register.TermsNoAgreement();
		Assert.True(EngineHost.quit);

		Assert.Equal("Wolfie", Host.Restart().nickName);
		Assert.Equal("Menu", Host.Last);
	}

	static SettingManager Settings()
	{
		// The widgets are wired while the object is hidden, then it is activated and a frame is
		// run, so its startup code finds them in place.
		SettingManager s = Host.AddHidden<SettingManager>("Setting");
		s._seSprite = Host.Add<UISprite>();
		s._bgmSprite = Host.Add<UISprite>();
		s._vibeSprite = Host.Add<UISprite>();
		s._nicknameText = Host.Add<UILabel>();
		s._nicknameLabel = Host.Add<UILabel>();
		s.dataChangeObj = Host.Hidden();
		s.editNameObj = Host.Hidden();
		s._agreeObj = Host.Hidden();
		s.gameObject.SetActive(true);
		EngineHost.Frame();
		return s;
	}

	[Fact]
	public void Settings_TogglesRenamePopupsLinksAndMovie()
	{
		Host.Start();
		SettingManager s = Settings();
		Assert.Equal("bt_bgm", s._bgmSprite.spriteName);
		Assert.True(BGMData.ShareInstance._bgmSource.isPlaying);
		Assert.Equal(10, NGUITools.soundVolume);
		Assert.Equal(1, EngineHost.vibrations);

		// Each toggle swaps its sprite to the _off name and applies the option at once, stopping
		// music and setting sound volume to 0. The options survive a restart.
		s.BtnStateBgm();
		s.BtnStateSe();
		s.BtnStateVibe();
		Assert.Equal("bt_bgm_off", s._bgmSprite.spriteName);
		Assert.False(BGMData.ShareInstance._bgmSource.isPlaying);
		Assert.Equal("bt_se_off", s._seSprite.spriteName);
		Assert.Equal(0, NGUITools.soundVolume);
		Assert.Equal("bt_vibe_off", s._vibeSprite.spriteName);

		DataManager dm = Host.Restart();
		Assert.False(dm.options.bgm || dm.options.sound || dm.options.vibe);
		s = Settings();
		Assert.Equal("bt_bgm_off", s._bgmSprite.spriteName);

		s.BtnRename();
		Assert.True(s.editNameObj.activeSelf);
		s._nicknameText.text = "Abc";
		s.BtnOkRename();
		Assert.True(s.editNameObj.activeSelf);
		s._nicknameText.text = "Howler";
		s.BtnOkRename();
		Assert.False(s.editNameObj.activeSelf);
		Assert.Equal("Howler", s._nicknameLabel.text);
		Assert.Equal("Howler", Lobi.accountName);
		Assert.Equal("Howler", dm.nickName);

		s.BtnDataGoogle();
		Assert.True(s.dataChangeObj.activeSelf);
		s.BtnCloseDataGoogle();
		Assert.False(s.dataChangeObj.activeSelf);
		s.OpenPopAgree();
		Assert.True(s._agreeObj.activeSelf);
		s.ClosePopAgree();
		Assert.False(s._agreeObj.activeSelf);

		s.BtnLineSite();
		s.BtnWebsite();
		s.BtnHelpSite();
		Assert.Equal(3, EngineHost.openedURLs.Count);
		s.BtnIntroMovie();
		Assert.Equal(new[] { "rw_opening.mp4" }, EngineHost.movies);
	}

	[Fact]
	public void Tables_MessagesStarsAndTrophyTexts()
	{
		Host.Start();
		// GetMsgReplace turns the escaped newline in message 10007 into a real one, while GetMsg
		// keeps the backslash. Ids outside a table give null.
		string msg = table.StringMsg.GetMsgReplace(10007);
		Assert.Contains("\n", msg);
		Assert.DoesNotContain("\\", msg);
		Assert.Contains("\\", table.StringMsg.GetMsg(10007));
		Assert.Equal(1, table.StarData.GetData(1).star);
		Assert.Equal("First Clear", table.TrophyMsg.GetData(1).title);
		Assert.Null(table.StringMsg.GetMsg(2));
		Assert.Null(table.StringMsg.GetMsgReplace(2));
		Assert.Null(table.StarData.GetData(91));
		Assert.Null(table.TrophyMsg.GetData(45));
	}
}
