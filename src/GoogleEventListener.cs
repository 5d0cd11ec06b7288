/*
 * Forwards Play Games sign-in results to whichever screen has set the static _handler, naming the
 * event as func. Success passes the player id as param, and failure passes the error text.
 * Subscribing in OnEnable and unsubscribing in OnDisable means a disabled listener forwards
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Hands the sign-in events on to the screen that waits for them, while one does.
/// </summary>
public class GoogleEventListener : MonoBehaviour {

	public delegate void EventHandler( string func, string error, string param );

	public static EventHandler _handler;

	void OnEnable () {
		PlayGameServices.authenticationSucceededEvent += authenticationSucceededEvent;
		PlayGameServices.authenticationFailedEvent += authenticationFailedEvent;
	}

	void OnDisable () {
		PlayGameServices.authenticationSucceededEvent -= authenticationSucceededEvent;
		PlayGameServices.authenticationFailedEvent -= authenticationFailedEvent;
	}

	void authenticationSucceededEvent( string playerId ) {
		if( _handler != null )
			_handler( "authenticationSucceededEvent", null, playerId );
	}

	void authenticationFailedEvent( string error ) {
		if( _handler != null )
			_handler( "authenticationFailedEvent", error, null );
	}
}
