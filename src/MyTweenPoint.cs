/*
 * Counts a label's number toward a new value over two seconds. SetPoint stores the target and
 * starts the coroutine unless one is already running. A running coroutine keeps its start time but
 * reads the new savepoint on each frame.
 */
using UnityEngine;
using System.Collections;

public class MyTweenPoint : MonoBehaviour {

	bool coroutine = false;

	public UILabel labelPoint = null;

	int point = 0;
	int savepoint = 0;
	
	// Use this for initialization
	void Start () {

		if( labelPoint == null )
			labelPoint = gameObject.GetComponent< UILabel >();

		if( labelPoint != null )
			labelPoint.text = point.ToString();
	}

	void SetPoint( int p )
	{
		savepoint = p;
		if( !coroutine )
			StartCoroutine( coroutinePoint() );
	}
	
	IEnumerator coroutinePoint()
	{
		float stime = Time.time;
		float etime = Time.time + 2f;

		coroutine = true;
		while( coroutine && Time.time <= etime )
		{
			// The value runs from point to savepoint by elapsed time. point changes only at the
			// end, so the label settles exactly on the target.
			float pos = _util._Util.Liner( stime, etime, Time.time,  point, savepoint );

			if( labelPoint != null )
				labelPoint.text = ((int)pos).ToString();
			else
				break;

			yield return null;
		}

		point = savepoint;

		if( labelPoint != null )
			labelPoint.text = point.ToString();

		coroutine = false;
	}
}
