using UnityEngine;

public class ShopManager : MonoBehaviour {

	public GameObject adOffItem;

	/// <summary>The ad-off item can be bought only while ads are on.</summary>
	public void BuyEnableAD () {
		adOffItem.SetActive( DataManager.Instance.onAd );
	}
}
