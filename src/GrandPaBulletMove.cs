/*
 * Launches a 2D body along the line from StartPos to EndPos, scaled by ThrowSpeed and power.
 * FallBullet later stops it and drops it with a gravity scale of 15.
 */
using UnityEngine;

public class GrandPaBulletMove : MonoBehaviour {

	[HideInInspector]
	public Vector3 StartPos;
	
	[HideInInspector]
	public Vector3 EndPos;

	[HideInInspector]
	public float power = 1f;

	float ThrowSpeed = 20f;

	public void ThrowBullet() 
	{
		Vector3 vec = EndPos - StartPos; 
		GetComponent<Rigidbody2D>().velocity = new Vector2( vec.x, vec.y ) * ThrowSpeed * power;
	}

	public void FallBullet()
	{
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 15;
	}
}
