/*
 * Each time this object is enabled, it sets objActive's active state to bactive.
 */
using UnityEngine;

public class ObjectActive : MonoBehaviour {

	public GameObject objActive;
	public bool bactive = true;
	
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		if( objActive != null )
			objActive.SetActive( bactive );
	}
}
