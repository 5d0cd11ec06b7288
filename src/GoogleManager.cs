using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Keeps the signed-in player's id, which PopupDataChange uses as the backup's account.
/// </summary>
public class GoogleManager : MonoBehaviour {

	public static GoogleManager _this;

	public string code = string.Empty;

	void Awake () {
		_this = this;
		DontDestroyOnLoad( this );
	}

	void OnEnable () {
		PlayGameServices.authenticationSucceededEvent += authenticationSucceededEvent;
	}

	void OnDisable () {
		PlayGameServices.authenticationSucceededEvent -= authenticationSucceededEvent;
	}

	void authenticationSucceededEvent( string playerId ) {
		code = playerId;
	}

	/// <summary>The number in the error text, -1 if it has none.</summary>
	public static int GetErrorCode( string error ) {
		Match m = Regex.Match( error, @"-?\d+" );
		return m.Success ? int.Parse( m.Value ) : -1;
	}
}
