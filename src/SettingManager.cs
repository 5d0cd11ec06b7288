/*
 * Runs the settings screen. `Start` applies the three saved options. Each toggle button flips one
 * flag in `DataManager.Instance.options`, saves the options and re-applies that flag through its
 * matching `State` method, which sets the button sprite and the effect. The other buttons show or
 * hide the rename, data-change and agreement panels, open external pages or play the intro movie.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {
	public UISprite _seSprite, _bgmSprite,_vibeSprite;
	public UIInput _nicknameInput;
	public UILabel _nicknameText;
	public UILabel _nicknameLabel;
	public UILabel _nucknameSetting;
	
	public GameObject dataChangeObj;
	public GameObject editNameObj;
	public GameObject _agreeObj;
	
	void Start () {
		StateBgm ();
		StateSe ();
		StateVibe ();
	}
	void StateBgm()
	{
		if( DataManager.Instance.options.bgm )
		{
			_bgmSprite.spriteName = "bt_bgm";
			// `Start` also calls this, so with BGM on, entering the screen calls `Play` again,
			// which restarts the source from its beginning.
			BGMData.ShareInstance._bgmSource.Play ();
		}
		else
		{
			_bgmSprite.spriteName = "bt_bgm_off";
			BGMData.ShareInstance._bgmSource.Stop ();
		}
	}
	void StateSe()
	{
		if( DataManager.Instance.options.sound )
		{
			_seSprite.spriteName = "bt_se";
			// Sound effects go through `NGUITools.soundVolume`: 10 when on and 0 when off.
			NGUITools.soundVolume = 10;
		}
		else
		{
			_seSprite.spriteName = "bt_se_off";
			NGUITools.soundVolume = 0;
		}
	}
	void StateVibe()
	{
		if( DataManager.Instance.options.vibe )
		{
			_vibeSprite.spriteName = "bt_vibe";
			// Runs at `Start` too, so the device vibrates once on entering the screen whenever
			// vibration is enabled.
			Handheld.Vibrate();
		}	
		else
			_vibeSprite.spriteName = "bt_vibe_off";
	}
	public void BtnStateBgm()
	{
		// Each toggle flips the option and saves the options, so it holds at the next start.
		DataManager.Instance.options.bgm = !DataManager.Instance.options.bgm;
		DataManager.Instance.SaveOptions ();
		StateBgm ();
	}
	public void BtnStateSe()
	{
		DataManager.Instance.options.sound = !DataManager.Instance.options.sound;
		DataManager.Instance.SaveOptions ();
		StateSe ();
	}
	public void BtnStateVibe()
	{
		DataManager.Instance.options.vibe = !DataManager.Instance.options.vibe;
		DataManager.Instance.SaveOptions ();
		StateVibe ();
	}
	public void BtnRename()
	{
		Debug.Log(DataManager.Instance.nickName);
		// Fills the rename field with the current nickname before the panel opens.
		_nicknameText.text = DataManager.Instance.nickName;
		editNameObj.SetActive(true);
	}
	public void BtnCloseRename()
	{
		editNameObj.SetActive(false);
	}
	public void BtnOkRename()
	{
		// Uses the same 4-character minimum as registration; shorter names leave the panel open
		// with nothing saved.
		if(_nicknameText.text.Length > 3)
		{
			DataManager.Instance.ChangeNickname (_nicknameText.text);
			LobiManager.ShareInstance.ChangeAccountName(_nicknameText.text);
			// Updates the visible nickname label at once, without reloading it from `DataManager`.
			_nicknameLabel.text = _nicknameText.text;
			editNameObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each of these data-change methods hides the data-change popup.
	/// </summary>
	public void BtnOkDataGoogle()
	{
		dataChangeObj.SetActive(false);
	}
	
	public void BtnDataGoogle()
	{
		dataChangeObj.SetActive(true);
	}
	public void BtnCloseDataGoogle()
	{
		dataChangeObj.SetActive(false);
	}
	public void LoadNickname()
	{
	}
	public void BtnLineSite()
	{
		Application.OpenURL("http://line.me/S/sticker/1066649");
	}
	public void BtnWebsite()
	{
		Application.OpenURL("http://official-site.example");
	}
	public void BtnHelpSite()
	{
		Application.OpenURL("http://help-site.example/help/");
	}
	public void BtnIntroMovie()
	{
		// Plays the bundled movie full screen on black; any touch cancels it.
		Handheld.PlayFullScreenMovie("rw_opening.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
	public void ClosePopDataGoogle()
	{
		dataChangeObj.SetActive(false);
	}
	
	public void OpenPopAgree()
	{
		_agreeObj.SetActive(true);
	}
	public void ClosePopAgree()
	{
		_agreeObj.SetActive(false);
	}
}
