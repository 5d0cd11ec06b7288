using UnityEngine;

/// <summary>
/// The player's account on the Lobi community service.
/// </summary>
public class LobiManager : MonoBehaviour {

	public static LobiManager ShareInstance;

	void Awake () {
		ShareInstance = this;
		DontDestroyOnLoad( this );
	}

	public void PresentProfile () {
		Lobi.PresentProfile();
	}

	public void ChangeAccountName ( string name ) {
		Lobi.ChangeAccountName( name );
	}
}
