/*
 * Shows the selected stage's screenshot on this object's UI2DSprite. selectStage counts from zero,
 * so area 3 with stage 0 loads Images/PlayReady/s3_1.
 */
using UnityEngine;

public class GetStageScreenShotTexture : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		string file = string.Format("s{0}_{1}", DataManager.Instance.selectArea, DataManager.Instance.selectStage + 1);
		Sprite sp = Resources.Load< Sprite >( "Images/PlayReady/" + file );
		
		if( sp != null )
		{
			UI2DSprite uiSp = gameObject.GetComponent<UI2DSprite>();
			if( uiSp != null )
				uiSp.sprite2D = sp;
		}
	}
}
