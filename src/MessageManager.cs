using UnityEngine;

/// <summary>
/// The one message popup. Its buttons hide it, then call the handler with the button pressed.
/// </summary>
public class MessageManager : MonoBehaviour {

	public enum MESSAGE_TYPE
	{
		OK_X,
		OK_X_RED,
		BOX,
	}

	public enum MESSAGE_RESULT
	{
		OK,
		X,
	}

	public delegate void MessageHandler( MESSAGE_RESULT result );

	static MessageManager _this;

	public GameObject popup;
	public UILabel labelText;
	public UILabel labelTitle;
	public GameObject buttonOK;
	public UISprite spriteOK;
	public GameObject buttonX;

	MessageHandler handler;

	void Awake () {
		_this = this;
	}

	/// <summary>OK_X_RED shows a red OK, and BOX no buttons.</summary>
	public static void ShowMessage( MESSAGE_TYPE type, string text, string title, MessageHandler handler ) {
		_this.labelText.text = text;
		_this.labelTitle.text = title;
		_this.handler = handler;
		_this.buttonOK.SetActive( type != MESSAGE_TYPE.BOX );
		_this.buttonX.SetActive( type != MESSAGE_TYPE.BOX );
		_this.spriteOK.spriteName = ( type == MESSAGE_TYPE.OK_X_RED ? "bt_ok_red" : "bt_ok" );
		_this.popup.SetActive( true );
	}

	public void ClickOK () {
		Close( MESSAGE_RESULT.OK );
	}

	public void ClickX () {
		Close( MESSAGE_RESULT.X );
	}

	void Close( MESSAGE_RESULT result ) {
		// The handler may show the next message, so it is taken before it is called.
		MessageHandler h = handler;
		handler = null;
		popup.SetActive( false );
		if( h != null )
			h( result );
	}
}
