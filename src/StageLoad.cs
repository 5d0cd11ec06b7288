using UnityEngine;
using System.Collections;

public class StageLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LoadScene()
    {
		StartCoroutine( coroutineLoad() );
	}

	/// <summary>
	/// The base Stage scene is loaded first. Areas above 1 then add their own scene on top.
	/// </summary>
	IEnumerator coroutineLoad()
	{
		yield return Application.LoadLevelAsync( "Stage" );

		if( DataManager.Instance != null && DataManager.Instance.selectArea > 1 )
		{
			Application.LoadLevelAdditive( "Area" + DataManager.Instance.selectArea );
		}
	}
}
