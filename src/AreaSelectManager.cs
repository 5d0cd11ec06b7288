/*
 * Moves the wolf icon to the marker for the saved stage progress, and on Escape loads the back
 * scene unless an ad is showing.
 */
using UnityEngine;

public class AreaSelectManager : MonoBehaviour {

	void Start (){
		// A progress of 0 is clamped to 1, so it still uses tr_pos[0].
		int targetIndex = Mathf.Max(1,DataManager.Instance.progressStage);
		if(tr_pos.Length >= targetIndex){
			WolfIconObj.transform.localPosition = tr_pos[targetIndex - 1].localPosition;
		}
	}

    public GameObject WolfIconObj = null;
    public Transform[] tr_pos;

    public string backScene = "Menu";

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(!PluginManager.Instance.GetCall<bool>(PluginManager.eCommandGoodAD.isShowing))
			{
				Application.LoadLevel(backScene);
			}
		}
	}

}
