using UnityEngine;

/// <summary>
/// The background music, kept playing across scenes.
/// </summary>
public class BGMData : MonoBehaviour {

	public static BGMData ShareInstance;

	public AudioSource _bgmSource;

	void Awake () {
		ShareInstance = this;
		DontDestroyOnLoad( this );
	}
}
