// Stand-in for 2D Toolkit's sprite: it holds the colour that the game's scripts set.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}
