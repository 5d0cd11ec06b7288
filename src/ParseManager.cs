using UnityEngine;
using System.Collections;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// The backup on Parse. The account's name and password are the Google sign-in code. Each call sets
/// bcoroutine until its request ends, then error is null on success or the request's error.
/// </summary>
public class ParseManager : MonoBehaviour {

	public static ParseManager _instance;

	public bool isparse = false;
	public bool bcoroutine = false;
	public string error = null;

	void Awake () {
		_instance = this;
	}

	public void Login( string code ) {
		bcoroutine = true;
		StartCoroutine( coroutineWait( ParseUser.LogInAsync( code, code ), true ) );
	}

	public void New( string code, string nickName ) {
		bcoroutine = true;
		ParseUser user = new ParseUser();
		user.Username = code;
		user.Password = code;
		user["nickName"] = nickName;
		user["saveCheck"] = false;
		StartCoroutine( coroutineWait( user.SignUpAsync(), true ) );
	}

	/// <summary>Stores DataManager's saved values on the current user, and marks the backup made.</summary>
	public void Save( string nickName ) {
		bcoroutine = true;
		ParseUser user = ParseUser.CurrentUser;
		user["nickName"] = nickName;
		foreach( string key in DataManager.saveKeys )
			if( PlayerPrefs.HasKey( key ) )
				user[ key ] = PlayerPrefs.GetString( key, string.Empty );
		user["saveCheck"] = true;
		StartCoroutine( coroutineWait( user.SaveAsync(), false ) );
	}

	/// <summary>Writes the backup into PlayerPrefs; without one, error is "saveCheck".</summary>
	public void Load() {
		ParseUser user = ParseUser.CurrentUser;
		if( !(bool)user["saveCheck"] )
		{
			error = "saveCheck";
			return;
		}

		bcoroutine = true;
		foreach( string key in DataManager.saveKeys )
			if( user.ContainsKey( key ) )
				PlayerPrefs.SetString( key, (string)user[ key ] );
		PlayerPrefs.Save();
		user["saveCheck"] = false;
		StartCoroutine( coroutineWait( user.SaveAsync(), false ) );
	}

	IEnumerator coroutineWait( Task task, bool login ) {
		while( !task.IsCompleted )
			yield return null;

		error = task.IsFaulted ? task.Exception.InnerException.Message : null;
		if( login && error == null )
			isparse = true;
		bcoroutine = false;
	}
}
