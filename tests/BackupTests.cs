/*
 * Drives the Settings data popup through backup and restore. Each test starts a player through
 * Host, opens the popup over a new message popup and answers its prompts with ClickOK or ClickX. A
 * finished backup or restore shows as the game reloading "Data", after which that scene is rebuilt
 * and its DataManager checked.
 */
using UnityEngine;
using Xunit;

public class BackupTests
{
	MessageManager message;
	PopupDataChange popup;

	/// <summary>The data popup of the Settings scene, with the message popup and ParseManager.</summary>
	PopupDataChange Open()
	{
		message = Host.Add<MessageManager>("Message");
		message.popup = Host.Hidden("MessagePopup");
		message.labelText = Host.Add<UILabel>();
		message.labelTitle = Host.Add<UILabel>();
		message.buttonOK = Host.Add<UISprite>("OK").gameObject;
		message.spriteOK = message.buttonOK.GetComponent<UISprite>();
		message.buttonX = new GameObject("X");
		Host.Add<ParseManager>("Parse");
		// Hidden until its fields are set, so its OnEnable finds them when SetActive(true) shows
		// it.
		popup = Host.AddHidden<PopupDataChange>("PopupDataChange");
		popup.popupMain = Host.Hidden();
		popup.popupSaveWait = Host.Hidden();
		popup.popupLoadWait = Host.Hidden();
		popup.gameObject.SetActive(true);
		EngineHost.Frame();
		return popup;
	}

	/// <summary>
	/// Null while the message popup is hidden, so comparing with a message also checks that the
	/// popup is open.
	/// </summary>
	string Shown => message.popup.activeSelf ? message.labelText.text : null;

	static string Msg(int id) => table.StringMsg.GetMsgReplace(id);

	/// <summary>Frames until the game reloads "Data", then the Data scene is built again.</summary>
	static DataManager AfterRestart()
	{
		EngineHost.Run(2);
		Assert.Equal("Data", Host.Last);
		return Host.Data();
	}

	DataManager Backup(DataManager dm)
	{
		Open().ClickSave();
		Assert.Equal(Msg(11004), Shown);
		message.ClickOK();
		// After the first OK the button shows the red sprite, and a second OK is needed before the
		// restart.
		Assert.Equal("bt_ok_red", message.spriteOK.spriteName);
		message.ClickOK();
		return AfterRestart();
	}

	static DataManager Player()
	{
		DataManager dm = Host.Start();
		PlayGameServices.playerId = "player01";
		dm.SaveUseAgreement(true);
		dm.SaveItemData(0, 7);
		return dm;
	}

	[Fact]
	public void Backup_ClickSave_SignsInSavesDeletesAndRestarts()
	{
		DataManager dm = Backup(Player());
		// The backup cleared the saved item 0, and the rebuilt Data scene's frame has gone on to
		// "Register".
		Assert.Equal(0, dm.items[0]);
		Assert.Equal("Register", Host.Last);

		dm.SaveItemData(0, 1);
		Open().ClickSave();
		message.ClickOK();
		message.ClickOK();
		EngineHost.Run(1.2);
		Assert.Equal(Msg(10009), Shown);
		message.ClickOK();
		Assert.Equal(0, AfterRestart().items[0]);

		Open().ClickSave();
		message.ClickX();
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void Restore_ClickLoad_BringsBackTheBackup()
	{
		Backup(Player());
		Open().ClickLoad();
		Assert.Equal(Msg(12002), Shown);
		message.ClickOK();
		message.ClickOK();
		DataManager dm = AfterRestart();
		Assert.Equal(7, dm.items[0]);
		Assert.Equal("Menu", Host.Last);
	}

	[Fact]
	public void Restore_WithoutAccountOrBackup_ShowsTheError()
	{
		Player();
		Open().ClickLoad();
		message.ClickOK();
		message.ClickOK();
		EngineHost.Frame();
		Assert.Equal(Msg(10008), Shown);
		Assert.False(popup.popupLoadWait.activeSelf);

		ParseManager._instance.New("player01", "Wolf");
		Open().ClickLoad();
		message.ClickOK();
		message.ClickOK();
		EngineHost.Frame();
		Assert.Equal(Msg(10006), Shown);
	}

	[Fact]
	public void SignInFailure_ShowsTheErrorOrOffersTheStore()
	{
		Player();
		PlayGameServices.FailNextSignIn("SIGN_IN_FAILED 8");
		Open().ClickSave();
		// The number after the status word is shown in parentheses after message 10005.
		Assert.Equal(Msg(10005) + "(8)", Shown);

		PlayGameServices.FailNextSignIn("SERVICE_MISSING");
		popup.ClickLoad();
		Assert.Equal(Msg(11002), Shown);
		message.ClickOK();
		// For SERVICE_MISSING, OK opens a URL with the Google Play services package and closes the
		// data popup.
		Assert.Contains("com.google.android.gms", EngineHost.openedURLs[0]);
		Assert.False(popup.gameObject.activeSelf);
	}
}
