/*
 * Launches the attached Rigidbody2D toward EndPos with velocity (EndPos - StartPos) times 20 times
 * power, so longer gaps throw faster.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
	[HideInInspector]
	public Vector3 StartPos;
	[HideInInspector]
	public Vector3 EndPos;

	[HideInInspector]
	public float power = 1.0f;
	float ThrowSpeed = 20f;

	public void ThrowBullet()
	{
		Vector3 temp = EndPos - StartPos;
		GetComponent<Rigidbody2D>().velocity = new Vector2(temp.x, temp.y) * ThrowSpeed * power;
	}
}
