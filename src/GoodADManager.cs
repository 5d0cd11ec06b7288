/*
 * Awake publishes the component as Instance; ShowGoodAD asks GoodAD to show an ad.
 */
using UnityEngine;

public class GoodADManager : MonoBehaviour {

	public static GoodADManager Instance;

	void Awake () {
		Instance = this;
	}

	public void ShowGoodAD () {
		GoodAD.Show();
	}
}
