using UnityEngine;

public class CharacterControllerFootball : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ApplyUpwardsForce() {
		// The force is in local space, so "up" follows the body's rotation.
		GetComponent<Rigidbody2D> ().AddRelativeForce (new Vector2 (0, 1000));
	}
}
