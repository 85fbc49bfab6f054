/*
 * Acts as the out-of-ring trigger. When something enters, the root object is checked. A player
 * ends the game with the end screen, and a CPU wrestler scores for the player. That root object is
 * then destroyed and the death sound plays.
 */
using UnityEngine;

public class WrestlingBoundsScript : MonoBehaviour {

    //Reference to game controller
    public WrestlingGameControllerScript wrestlingGameController;
    public MusicManager thisMusicManager;    

	// Use this for initialization
	void Start () {
        // An object tagged Music Manager with a MusicManager component must exist when this
        // starts.
        thisMusicManager = GameObject.FindGameObjectWithTag("Music Manager").GetComponent<MusicManager>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Working from the root means a hit on any child collider counts for the whole wrestler.
        GameObject go = coll.gameObject.transform.root.gameObject;

        if( go.tag == "Player 1" ||
            go.tag == "Player 2" )
        {
            wrestlingGameController.DisplayEndScreen(go.tag);
        }
        else if( go.tag == "CPU" )
        {
            wrestlingGameController.PlayerScored(go);
        }

        // Every root that enters is destroyed, whatever its tag.
        Destroy(go);
        thisMusicManager.PlayDeathSFX();
    }
}
