/*
 * Loads the intro ending image for the selected area and endIndex onto this object's UITexture.
 * For example, area 2 with endIndex 1 loads Images/Intro/end_2_1.
 */
using UnityEngine;

public class GetIntroEndTexture : MonoBehaviour {

	public int endIndex = 1;
	// Use this for initialization
	void Start () {
		int area = DataManager.Instance.selectArea;

		Texture2D tex = Resources.Load< Texture2D >( "Images/Intro/" + string.Format("end_{0}_{1}", area, endIndex) );

		if( tex != null )
		{
			UITexture uitex = gameObject.GetComponent<UITexture>();
			if( uitex != null )
				uitex.mainTexture = tex;
		}
	}
}
