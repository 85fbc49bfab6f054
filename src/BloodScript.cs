using UnityEngine;

public class BloodScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the effect once all particles are gone. Without a ParticleSystem the object is
		// never removed.
		if (GetComponent<ParticleSystem> () && GetComponent<ParticleSystem> ().IsAlive () == false) {
			Destroy (gameObject);
		}
	}
}
