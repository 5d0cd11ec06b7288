/*
 * A popup that saves or loads game data with Parse, after PlayGameServices sign-in has supplied a
 * code. A click checks `blogin` and `code`. If either is not ready, it sets
 * `GoogleEventListener._handler` and authenticates, and the handler carries on once sign-in
 * succeeds. Two confirmation messages follow; each goes on only on OK. A coroutine then logs in to
 * Parse with the code and polls `bcoroutine` until each call ends. On success, `ReStart` reloads
 * the "Data" scene. The listener handler is shared static state, so it is cleared on `Start` and
 * `OnDisable`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;

public class PopupDataChange : MonoBehaviour {	
	public GameObject popupMain;
	public GameObject popupSaveWait;
	public GameObject popupLoadWait;

	/// <summary>
	/// Cached sign-in state; it is refreshed on enable and on each authentication event.
	/// </summary>
	bool blogin = false;
	/// <summary>
	/// Starts as the code held by `GoogleManager` and is replaced by the parameter of a successful
	/// authentication event.
	/// </summary>
	string code = string.Empty;

	void Start () {
		GoogleEventListener._handler = null;
	}

	void OnEnable(){		
		blogin = PlayGameServices.isSignedIn();
		
		code = GoogleManager._this.code;

		if(popupMain != null)
			popupMain.SetActive(true);
		if(popupSaveWait != null)
			popupSaveWait.SetActive(false);
		if(popupLoadWait != null)
			popupLoadWait.SetActive(false);
	}
	
	void OnDisable(){
		GoogleEventListener._handler = null;
	}
	
	void Update () {
	}

	public void CloseMain(){
		gameObject.SetActive(false);
	}

	/* PARSE QUERY */
	public void ClickSave(){
		Debug.Log(" --------------- ClickSave()");
		// Re-authenticates when not signed in or when the code is shorter than 6 characters; for
		// example, a signed-in user with a 3-character code still goes through authentication.
		if(!blogin || code.Length < 6){
			// The handler must be set before `authenticate()` so the result event reaches
			// `SaveEventHandler` rather than some earlier listener.
			GoogleEventListener._handler = SaveEventHandler;
			PlayGameServices.authenticate();
		} else {
			DataSave();
		}
	}

	/// <summary>
	/// Reads `func` as the event name, a null `error` as success and `param` as the new code. A
	/// success with an empty code does nothing further, so the popup simply stays open.
	/// </summary>
	void SaveEventHandler(string func, string error, string param){
		// Updated on every event, so the next click re-checks sign-in even after a failure.
		blogin = PlayGameServices.isSignedIn();
		if(error == null){
			if(func == "authenticationSucceededEvent"){	// ログイン成功
				code = param;
				if(code.Length > 0){
					DataSave();
				}					
			}			
		} else {
			
			if(func == "authenticationFailedEvent"){    // ログイン失敗
				code = string.Empty;
				// A missing-service failure gets its own install prompt and skips the generic
				// error below.
				if(error.Contains("SERVICE_MISSING")){
					MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(11002), table.StringMsg.GetMsg(11001), GoogleInstall_MessageHandler);
					return ;
				}				
			}
			// Any other error shows the generic message with the number from `GetErrorCode`
			// appended; a returned 7 appends "(7)".
			int errorCode = GoogleManager.GetErrorCode(error);
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10005) + string.Format("({0})",errorCode), table.StringMsg.GetMsg(1), null);
		}
	}

	/// <summary>
	/// OK opens the services store page; either answer closes this popup.
	/// </summary>
	void GoogleInstall_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.google.android.gms");
		}
		else
		{
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// First of two confirmations; each handler chains to the next only on OK and closes the popup
	/// on any other result.
	/// </summary>
	void DataSave(){		
		Debug.Log(" --------------- DataSave()");
		MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(11004), table.StringMsg.GetMsg(11003), DataSave1_MessageHandler);
	}

	void DataSave1_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X_RED, table.StringMsg.GetMsgReplace(11006), table.StringMsg.GetMsg(11005), DataSave2_MessageHandler);
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}

	void DataSave2_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			StartCoroutine(coroutineSave());
			
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the wait popup and logs the code. If Parse is not logged in, it calls `Login` and
	/// waits; if still not logged in, it creates an account with `New` using the current nickname.
	/// </summary>
	IEnumerator coroutineSave(){
		popupSaveWait.SetActive(true);

		PluginManager.AddStringReceive("Save : " + code);

		if(!ParseManager._instance.isparse){
			ParseManager._instance.Login(code);
			// Polls every 0.1 s only while `bcoroutine` is true, so the loop ends at once if the
			// call has already cleared it.
			while(ParseManager._instance.bcoroutine)
				yield return new WaitForSeconds(0.1f);
			if(!ParseManager._instance.isparse){
				ParseManager._instance.New(code, DataManager.Instance.nickName);
				while(ParseManager._instance.bcoroutine)
					yield return new WaitForSeconds(0.1f);
			}
		}		

		if(ParseManager._instance.isparse){

			ParseUser user = ParseUser.CurrentUser;
			// When the current Parse user's `saveCheck` flag is true, it waits 1 s and asks a
			// further confirmation; the wait popup stays up until `Check_MessageHandler` answers.
			bool saveCheck = (bool)user["saveCheck"];
			if(saveCheck){
				yield return new WaitForSeconds(1.0f);
				MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X_RED, table.StringMsg.GetMsgReplace(10009), table.StringMsg.GetMsg(10010), Check_MessageHandler);
			} else {
				ParseManager._instance.Save(DataManager.Instance.nickName);
				while(ParseManager._instance.bcoroutine)
					yield return new WaitForSeconds(0.1f);
				if(ParseManager._instance.error == null){
					// After a successful save, local data is deleted and a box message is shown.
					// `yield return null` lets one frame pass before `ReStart`.
					DataManager.Instance.DeleteData();
					MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.BOX, table.StringMsg.GetMsgReplace(11009), string.Empty, null);
					yield return null;
					ReStart();	
				} else {
					MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10007), table.StringMsg.GetMsg(1), Fail_MessageHandler);
				}		
				// Hides the wait popup after either outcome of the direct save.
				popupSaveWait.SetActive(false);

			}
		} else {
			// Reached when both Parse login and account creation left `isparse` false.
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10007), table.StringMsg.GetMsg(1), Fail_MessageHandler);
			popupSaveWait.SetActive(false);
		}
	}

	void Check_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			StartCoroutine(coroutineParseSave());
		}
		else
		{
			popupSaveWait.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Repeats the save, success and failure steps of the direct branch in `coroutineSave`, for a
	/// save confirmed after the `saveCheck` prompt.
	/// </summary>
	IEnumerator coroutineParseSave(){
		ParseManager._instance.Save(DataManager.Instance.nickName);

		while(ParseManager._instance.bcoroutine)
			yield return new WaitForSeconds(0.1f);

		if(ParseManager._instance.error == null){
			DataManager.Instance.DeleteData();
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.BOX, table.StringMsg.GetMsgReplace(11009), string.Empty, null);
			yield return null;
			ReStart();			
		} else {
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10007), table.StringMsg.GetMsg(1), Fail_MessageHandler);
		}		
		popupSaveWait.SetActive(false);
	}

	/// <summary>
	/// Destroys the shared manager objects and loads the "Data" scene, so the game restarts from
	/// that scene without these instances.
	/// </summary>
	void ReStart(){
		// Destroy takes effect at the end of the frame, so LoadLevel below still runs.
		Destroy(DataManager.Instance.gameObject);
		Destroy(ShareManager.ShareInstance.gameObject);
		Destroy(GoogleManager._this.gameObject);
		Destroy(TrophyChecker.ShareInstance.gameObject);
		Destroy(LobiManager.ShareInstance.gameObject);
		Destroy(TempData.ShareInstance.gameObject);
		Destroy(BGMData.ShareInstance.gameObject);
		Application.LoadLevel("Data");
	}

	void Fail_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Same gating as `ClickSave`, but routes the authentication result to `LoadEventHandler`.
	/// </summary>
	public void ClickLoad(){
		Debug.Log(" --------------- ClickLoad()");
		if(!blogin || code.Length < 6){
			GoogleEventListener._handler = LoadEventHandler;
			PlayGameServices.authenticate();
		} else {
			DataLoad();
		}
	}
	
	/// <summary>
	/// Mirrors `SaveEventHandler` and continues to `DataLoad` on success.
	/// </summary>
	void LoadEventHandler(string func, string error, string param){
		blogin = PlayGameServices.isSignedIn();
		if(error == null){
			if(func == "authenticationSucceededEvent"){	// ログイン成功
				code = param;
				if(code.Length > 0){
					DataLoad();
				}					
			}			
		} else {
			
			if(func == "authenticationFailedEvent"){    // ログイン失敗
				code = string.Empty;
				if(error.Contains("SERVICE_MISSING")){
					MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(11002), table.StringMsg.GetMsg(11001), GoogleInstall_MessageHandler);
					return ;
				}				
			}
			int errorCode = GoogleManager.GetErrorCode(error);
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10005) + string.Format("({0})",errorCode), table.StringMsg.GetMsg(1), null);
		}
	}

	/// <summary>
	/// First of the two load confirmations; only OK on both starts `coroutineLoad`.
	/// </summary>
	void DataLoad(){	
		Debug.Log(" --------------- DataLoad()");
		MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(12002), table.StringMsg.GetMsg(12001), DataLoad1_MessageHandler);
	}

	void DataLoad1_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X_RED, table.StringMsg.GetMsgReplace(12004), table.StringMsg.GetMsg(12003), DataLoad2_MessageHandler);
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}

	void DataLoad2_MessageHandler(MessageManager.MESSAGE_RESULT result)
	{
		if(result == MessageManager.MESSAGE_RESULT.OK)
		{
			StartCoroutine(coroutineLoad());
			
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike saving, loading only tries `Login` and never creates an account. If Parse is still
	/// not logged in, it shows the load failure message.
	/// </summary>
	IEnumerator coroutineLoad(){
		popupLoadWait.SetActive(true);

		PluginManager.AddStringReceive("Load : " + code);

		if(!ParseManager._instance.isparse){
			ParseManager._instance.Login(code);
			while(ParseManager._instance.bcoroutine)
				yield return new WaitForSeconds(0.1f);
		}	

		if(ParseManager._instance.isparse){
			// On success it shows a box message, lets one frame pass and restarts. An error equal
			// to "saveCheck" gets a separate message, and any other error gets the generic load
			// failure.
			ParseManager._instance.Load();
			while(ParseManager._instance.bcoroutine)
				yield return new WaitForSeconds(0.1f);
			
			if(ParseManager._instance.error == null){
				MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.BOX, table.StringMsg.GetMsgReplace(12007), string.Empty, null);
				yield return null;

				ReStart();

			} else if(ParseManager._instance.error == "saveCheck"){
				MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10006), table.StringMsg.GetMsg(1), null);
			} else {
				MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10008), table.StringMsg.GetMsg(1), null);
			}
		} else {
			MessageManager.ShowMessage(MessageManager.MESSAGE_TYPE.OK_X, table.StringMsg.GetMsgReplace(10008), table.StringMsg.GetMsg(1), null);
		}				

		
		// Hides the wait popup on every path that does not restart.
		popupLoadWait.SetActive(false);
	}
}
