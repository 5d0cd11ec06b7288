using UnityEngine;

public class MementoBox : MonoBehaviour {

	public GameObject objBox;
	public GameObject objCoin;

	[HideInInspector] public bool memento = false;

	// Use this for initialization
	void Start () 
	{
		StageData data = DataManager.Instance.GetAreaStageData();
		if( data != null )
		{
			// Without stage data, memento stays false and the box is shown in place of the coin.
			memento = data.memento;
		}

		if( objBox != null )
			objBox.SetActive( !memento );

		if( objCoin != null )
			objCoin.SetActive( memento );

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
