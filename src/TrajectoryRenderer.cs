/*
 * Draws a predicted throw path as 30 line points starting at v1. The launch velocity is the same
 * as in GrandPaBulletMove: (v2 - v1) times 20 times power.
 */
using UnityEngine;

public class TrajectoryRenderer : MonoBehaviour {

	private const int segmentCount = 30;

	public LineRenderer TrajectoryLineRenderer;

	public float power;
	public Vector3 v1 = Vector3.zero;
	public Vector3 v2 = Vector3.zero;

	private float throwSpeed = 20;

	private Vector2[] segments = new Vector2[segmentCount];

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public void DisplayTrajectoryLineRenderer() 
	{
		Debug.LogWarning( "DisplayTrajectoryLineRenderer power = " + power );

		TrajectoryLineRenderer.enabled = true;

		Vector3 p = Vector3.zero;

		Vector3 vec = v2 - v1;

		segments[0] = v1;
		Vector2 velo = new Vector2( vec.x, vec.y ) * throwSpeed * power; 

		p = segments[0];
		// Each point gets z set to 1, whatever the z of v1.
		p.z = 1f;
		TrajectoryLineRenderer.SetVertexCount( segmentCount );
		TrajectoryLineRenderer.SetPosition( 0, p );

        for (int i = 1; i < segmentCount; i++)
        {            
            // Samples every fifth fixed step; with fixedDeltaTime 0.02, point i falls at i × 0.1
            // seconds.
            float time = i * Time.fixedDeltaTime * 5f;
            // Uses p0 + v·t + ½·g·t², where the trailing factor of 2 doubles Physics2D.gravity.
            segments[i] = segments[0] + velo * time + 0.5f * Physics2D.gravity * Mathf.Pow(time, 2) * 2f ;

			p = segments[i];
			p.z = 1f;
			TrajectoryLineRenderer.SetPosition( i, p );
        }
	}
}
