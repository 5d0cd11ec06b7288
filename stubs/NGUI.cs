// Stand-in for NGUI, the user-interface plug-in: the widgets that the game's scripts set. They hold
// their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 20;

	/// <summary>The text's size: its characters by the font size.</summary>
	public Vector2 printedSize => new Vector2(text.Length * fontSize, fontSize);
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public UIAtlas atlas;
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>Null when the atlas has no sprite of that name.</summary>
	public UISpriteData GetSprite(string name) => spriteList.Find(s => s.name == name);
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

/// <summary>A change, as a tap makes, sends functionName with the new value to eventReceiver.</summary>
public class UIToggle : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	bool value;

	public bool isChecked
	{
		get => value;
		set
		{
			if (this.value == value) return;
			this.value = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UIButton : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string savedAs;
}

public static class NGUITools
{
	public static float soundVolume = 1f;
}
