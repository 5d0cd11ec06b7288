/*
 * Handles first-run registration. `Start` presents the `LobiManager` profile and shows the terms
 * panel. Agreeing saves the agreement and opens the nickname panel filled with the current
 * nickname. A name of at least 4 characters is saved locally and to `LobiManager`, and then "Menu"
 * loads asynchronously behind the loading object.
 */
using UnityEngine;

public class RegisterManager : MonoBehaviour {
	
	public UILabel nicknameInputLabel;
	public UIInput nicknameInput;
	
	public GameObject _termsObj;
	public GameObject _nicknameSetObj;
	public GameObject loadingObj;
	void Start () {
		LobiManager.ShareInstance.PresentProfile();
		_termsObj.SetActive(true);
	}
	public void BtnSetNickname(){
		
		// Length above 3 means at least 4 characters; "abc" is ignored and the panel stays open.
		if(nicknameInputLabel.text.Length > 3)
		{
			DataManager.Instance.ChangeNickname (nicknameInputLabel.text);
			LobiManager.ShareInstance.ChangeAccountName(nicknameInputLabel.text);
			_nicknameSetObj.SetActive(false);
			loadingObj.SetActive(true);
			Application.LoadLevelAsync("Menu");
		}
		else
		{
		}
		
	}
	
	public void TermsNoAgreement()
	{
		// Declining the terms quits the app; nothing is saved.
		Application.Quit();
	}
	public void TermsAgreement()
	{
		_termsObj.SetActive(false);
		DataManager.Instance.SaveUseAgreement(true);

		// Fills the label and input with the stored nickname so the user edits the current name.
		nicknameInputLabel.text = DataManager.Instance.nickName;
		nicknameInput.savedAs = DataManager.Instance.nickName;
		nicknameInput.value = DataManager.Instance.nickName;
		_nicknameSetObj.SetActive(true);
	}
}
