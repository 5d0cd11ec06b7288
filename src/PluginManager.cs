using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks the native plug-ins for their state, and keeps the lines that the game reports to them.
/// </summary>
public class PluginManager : MonoBehaviour {

	public static PluginManager Instance;

	public enum eCommandGoodAD
	{
		isShowing,
	}

	public static List<string> receiveStrings = new List<string>();

	void Awake () {
		Instance = this;
	}

	public T GetCall<T>( eCommandGoodAD command ) {
		switch( command )
		{
		case eCommandGoodAD.isShowing:
			return (T)(object)GoodAD.isShowing;
		}
		return default(T);
	}

	public static void AddStringReceive( string text ) {
		Debug.Log( text );
		receiveStrings.Add( text );
	}
}
