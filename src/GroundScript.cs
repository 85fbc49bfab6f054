/*
 * Sets a character's grounded flag while its HitBox-tagged child collider overlaps this trigger,
 * and clears it when that collider leaves.
 */
using UnityEngine;

public class GroundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter2D(Collider2D hit)
    {
        print("Hit2");
        if (hit.gameObject.tag == "HitBox"){
            // The HitBox collider's parent must carry a MainCharacterScript.
            hit.gameObject.transform.parent.gameObject.GetComponent<MainCharacterScript>().isGrounded = true;
        }
        
    }


    public void OnTriggerExit2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "HitBox")
        {
            // This clears the flag even if the same hitbox still touches another ground trigger.
            hit.gameObject.transform.parent.gameObject.GetComponent<MainCharacterScript>().isGrounded = false;
        }

    }

    public void OnCollisionEnter2D(Collision2D hit)
    {
        print("Hit");
    }
}
