using UnityEngine;

public class WrestlingArmScript : MonoBehaviour {

    public WrestlingMainChar2D wrestlerScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Logs the tag of everything this arm collides with.
        print(coll.gameObject.tag);
    }
}
