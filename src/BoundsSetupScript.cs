using UnityEngine;

public class BoundsSetupScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Top-centre of the main camera view, set once at start. Later camera moves are not
		// followed.
		transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1f, 0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
