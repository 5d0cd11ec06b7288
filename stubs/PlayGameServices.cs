// Stand-in for the Google Play sign-in plug-in: authenticate() signs in the player id of the
// setting PLAY_GAMES_PLAYER_ID (or of playerId, set by the host); it fails only after a test's own
// call to FailNextSignIn, with the error text the test gives.
using System;

public static class PlayGameServices
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	public static string playerId;
	static string failure;
	static bool signedIn;

	static PlayGameServices() { Reset(); }

	public static bool isSignedIn() => signedIn;

	public static void authenticate()
	{
		string error = failure;
		failure = null;
		signedIn = error == null;
		if (signedIn) authenticationSucceededEvent?.Invoke(playerId);
		else authenticationFailedEvent?.Invoke(error);
	}

	public static void FailNextSignIn(string error) { failure = error; }

	internal static void Reset()
	{
		playerId = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER_ID") ?? "";
		failure = null;
		signedIn = false;
		authenticationSucceededEvent = null;
		authenticationFailedEvent = null;
	}
}
