using UnityEngine;

public class GotchaAni : MonoBehaviour {

	public GameObject gotchaTitle;

	/// <summary>
	/// Invoked by name, so renaming it breaks any caller that sends this message.
	/// </summary>
	void GotchaTitleFadeInAlpha() {

		tk2dSprite sp = gotchaTitle.GetComponent<tk2dSprite>();

		Color from = sp.color;
		// Unity Color channels run from 0 to 1, so full opacity is an alpha of 1, reached at the end
		// of the 0.2 seconds.
		Color to = new Color(from.r, from.g, from.b, 1);
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", from, "to", to, 
		                                         "onupdatetarget", gameObject, "onupdate", "GotchaTitleFadeInAlphaCallback", 
		                                         "oncomplete", "GotchaTitleFadeInAlphaComplete", 
		                                         "time", 0.2f, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// iTween calls this on every frame with the interpolated colour.
	/// </summary>
	void GotchaTitleFadeInAlphaCallback(Color color) {
		
		tk2dSprite sp = gotchaTitle.GetComponent<tk2dSprite>();		
		sp.color = color;
	}
	
	void GotchaTitleFadeInAlphaComplete () {
	}
}
