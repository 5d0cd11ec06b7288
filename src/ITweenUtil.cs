/*
 * Fades this object's tk2dSprite to transparent over one second with iTween, writing each
 * interpolated color back through the update callback.
 */
using UnityEngine;

public class ITweenUtil : MonoBehaviour {

	void AlphaAni() {
	
		tk2dSprite sp = gameObject.GetComponent<tk2dSprite>();
		Color from = sp.color;
		Color to = new Color(from.r, from.g, from.b, 0);
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", from, "to", to, 
		                                         "onupdatetarget", gameObject, "onupdate", "CtrlObjAlphaAniCallback", 
		                                         "oncomplete", "CtrlAlphaAniComplete", 
		                                         "time", 1f, "easetype", iTween.EaseType.easeInOutQuad));

	}

	void CtrlObjAlphaAniCallback(Color color) {
	
		tk2dSprite sp = gameObject.GetComponent<tk2dSprite>();
		
		sp.color = color;
	}

	void CtrlAlphaAniComplete () 
	{
		// Only an object named BodyAni finishes the fade; it sends Go Dizzy Complete to the
		// PlayMakerFSM on the object tagged StageManager. Any other object only logs a warning.
		if( gameObject.name != "BodyAni" )
		{
			Debug.LogWarning( gameObject.name + " CtrlAlphaAniComplete error" );
			return;
		}

		Debug.Log( gameObject.name + " Complete" );
		
		GameObject obj = GameObject.FindGameObjectWithTag( "StageManager" );
		PlayMakerFSM fsm = obj.GetComponent< PlayMakerFSM >();

		fsm.SendEvent( "Go Dizzy Complete" );
	}
}
