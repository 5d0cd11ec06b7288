/*
 * Publishes its component as ShareInstance and keeps it through scene loads.
 */
using UnityEngine;

public class ShareManager : MonoBehaviour {

	public static ShareManager ShareInstance;

	void Awake () {
		ShareInstance = this;
		DontDestroyOnLoad( this );
	}
}
