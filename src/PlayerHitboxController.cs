using UnityEngine;

/// <summary>
/// Marks the linked character as stuck while another HitBox-tagged collider stays in this trigger,
/// and clears the mark when it leaves.
/// </summary>
public class PlayerHitboxController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay2D(Collider2D collisionInfo)
    {
        if (collisionInfo.tag == "HitBox")
        {
            skeleton.isStuck = true;
        }
        
    }

    void OnTriggerExit2D(Collider2D collisionInfo)
    {
        if (collisionInfo.tag == "HitBox")
        {
            skeleton.isStuck = false;
        }

    }

    public MainCharacterScript skeleton;
}
