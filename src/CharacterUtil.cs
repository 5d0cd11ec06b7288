using UnityEngine;

public class CharacterUtil : MonoBehaviour {

	public GameObject rotateObj;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Called by name through SendMessage or an animation event; the angle is in degrees around the
	/// world Z axis through rotateObj's position.
	/// </summary>
	void RotateAround( float angle ){

		transform.RotateAround( rotateObj.transform.position, Vector3.forward, angle );
	}

}
