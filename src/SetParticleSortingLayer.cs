/*
 * Puts the renderer of each particle system on this object and its children into the given sorting
 * layer and order. UpdateSortingLayer can be called again after these fields change.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder = 0;

	// Use this for initialization
	void Start () {
		UpdateSortingLayer();
	}

	public void UpdateSortingLayer()
	{
		ParticleSystem[] particles = gameObject.GetComponentsInChildren< ParticleSystem >();

		foreach( ParticleSystem p in particles )
		{
			p.renderer.sortingLayerName = sortingLayerName;
			p.renderer.sortingOrder = sortingOrder;
		}
	}
}
