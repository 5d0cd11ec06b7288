/*
 * Holds the list of `UISprite` puzzle pieces set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleOne : MonoBehaviour
{
	public List<UISprite> puzzlePiece;
}
