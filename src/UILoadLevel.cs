using UnityEngine;

/// <summary>
/// Loads the scene named in strLoadLevel, which must be included in the build settings.
/// </summary>
public class UILoadLevel : MonoBehaviour
{
	public string strLoadLevel = "Stage1_1";
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void LoadLevel()
	{
		Application.LoadLevel(strLoadLevel );
	}
}
