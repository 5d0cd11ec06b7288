/*
 * Destroys its own GameObject once the chosen condition holds. For _TIME that is after delay
 * seconds; for _PARTICLE, when no child particle system is playing; for _SOUND, when the audio
 * source stops. Start collects the sources, and Update checks them every frame.
 */
using UnityEngine;
using System.Collections;

public class ObjectDestory : MonoBehaviour {

	public enum DESTORY_TYPE
	{
		_TIME,
		_PARTICLE,
		_SOUND,
		_max,
	}

	public DESTORY_TYPE type;
	public bool bdestory = true;
	public float delay = 1f;

	ParticleSystem[] _particle;
	public ParticleSystem[] particles { get { return _particle; } }

	AudioSource _audio;

	// Use this for initialization
	void Start () 
	{
		switch( type )
		{
		case DESTORY_TYPE._TIME:
			StartCoroutine( coroutineDestroy() );
			break;
		case DESTORY_TYPE._PARTICLE:
			_particle = gameObject.GetComponentsInChildren< ParticleSystem >();
			break;
		case DESTORY_TYPE. _SOUND:
			// Uses the AudioSource on this object first, then one in a child. If neither is found,
			// the object is not destroyed.
			_audio = audio;
			if( _audio == null )
			 _audio = gameObject.GetComponentInChildren< AudioSource>();
			break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if( type == DESTORY_TYPE._TIME )
			return;

		switch( type )
		{
		case DESTORY_TYPE._PARTICLE:
			if( _particle != null )
			{
				int i = 0;
				while( i < _particle.Length )
				{
					if( _particle[i].isPlaying  )
					  break;
					
					i++;
				}
				// i reaches the end only when no system is playing; an empty array also counts as
				// finished.
				if( i == _particle.Length )
				{
					_Destroy();
				}
			}
			break;
		case DESTORY_TYPE._SOUND:
			if( _audio != null && !_audio.isPlaying )
			{
				_Destroy();
			}
			break;
		}
	}

	IEnumerator coroutineDestroy()
	{
		yield return new WaitForSeconds( delay );
		_Destroy();
	}

	void _Destroy()
	{
		Destroy( gameObject );
	}

	public void SetLoop( bool loop )
	{
		foreach( ParticleSystem p in particles )
		{
			p.loop = loop;
		}
	}
}
