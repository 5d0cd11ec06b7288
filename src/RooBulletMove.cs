/*
 * Sets this object's 2D rigidbody velocity to point from StartPos toward EndPos when ThrowBullet
 * is called, ignoring z.
 */
using UnityEngine;

public class RooBulletMove : MonoBehaviour {
	[HideInInspector]
	public Vector3 StartPos;
	[HideInInspector]
	public Vector3 EndPos;
	[HideInInspector]
	public float power = 1.0f;
    float ThrowSpeed = 20;

	public void ThrowBullet()
	{
		var dir = EndPos - StartPos;
		// The direction isn't normalized, so speed grows with distance: dir (1,2) with power 1
		// gives velocity (20,40).
		GetComponent<Rigidbody2D>().velocity = new Vector2(dir.x, dir.y) * ThrowSpeed * power;
	}
}
