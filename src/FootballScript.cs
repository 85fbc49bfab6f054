/*
 * Remembers the tag of the last team to touch this body and plays its hit sound at speed divided
 * by ten, e.g. half volume at 5 units per second.
 */
using UnityEngine;

public class FootballScript : MonoBehaviour {

    public string lastTouch;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnCollisionEnter2D(Collision2D hit)
    {
        if(hit.gameObject.tag == "Team 01" || hit.gameObject.tag == "Team 02")
        {
            lastTouch = hit.gameObject.tag;
            GetComponent<AudioSource>().volume = GetComponent<Rigidbody2D>().velocity.magnitude / 10;
            GetComponent<AudioSource>().Play();
        }
    }
}
