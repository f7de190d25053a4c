using UnityEngine;

public class SortingLayerOrder : MonoBehaviour {

	// Use this for initialization
	void Start () 

	{
		// Particles draw in the Particle sorting layer, which must exist in the project settings.
		GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingLayerName = "Particle";
	}
	

}
