/*
 * Awake sets ShareInstance and keeps the component through scene loads.
 */
using UnityEngine;

public class TempData : MonoBehaviour {

	public static TempData ShareInstance;

	void Awake () {
		ShareInstance = this;
		DontDestroyOnLoad( this );
	}
}
