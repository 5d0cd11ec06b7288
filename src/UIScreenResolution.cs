/*
 * When the device's aspect is wider than the target aspect, switches to fullscreen at a supported
 * resolution no wider than the target.
 */
using UnityEngine;

public class UIScreenResolution : MonoBehaviour
{
	public Vector2 screen = new Vector2( 800, 480);
	
	// Use this for initialization
	void Start ()
	{
		float  f = screen.x / screen.y;
		if (f < (((float) Screen.width) / Screen.height))
		{
		    Vector2 res = screen;  
			// Keeps the last listed resolution that fits. If none fits, the target size itself is
			// used.
			foreach (Resolution r in Screen.resolutions)
					{
			   float  ff = ((float) r.width) / r.height;
			    if (ff <= f)
			    {
			        res.x = r.width;
			        res.y = r.height;
			    }
					}
			Screen.SetResolution((int) res.x, (int) res.y, true);
		}
	}
}
