using UnityEngine;

public class TFKick : MonoBehaviour {

	public GameObject bloodParticleEffect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Deals no damage. It spawns blood and pushes the opponent.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		print("Kick");

		// Detect player to player collision
		
		// Detect if it is a player whose touching
		
		string collideObjectTag =collision.collider.gameObject.transform.root.tag;
		
		if(collideObjectTag == "Player 1" || collideObjectTag == "Player 2") {
			GameObject collidedGameObject =collision.collider.gameObject.transform.root.gameObject;
			
			GameObject skeleton = gameObject.transform.root.gameObject;
			
			
			if(!(collidedGameObject.tag == skeleton.tag)) {
				// If it is the opposing player
				if(!collidedGameObject.GetComponent<MainCharacter3D>().isDead && !skeleton.GetComponent<MainCharacter3D>().isDead) {

					print("KICK");
						foreach (ContactPoint contact in collision.contacts)
						{
							Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);

							// Apply some Force towards opposing
							Vector3 dir = collidedGameObject.GetComponent<MainCharacter3D>().Skeleton.GetComponent<Rigidbody>().velocity.normalized * 5700;
							// Pushes along the opponent's own current velocity, so a still
							// opponent gets no push. It repeats for each contact point, so three
							// contacts push three times as hard.
							collidedGameObject.GetComponent<MainCharacter3D>().Skeleton.GetComponent<Rigidbody>().AddForce(dir, ForceMode.Acceleration);
						}
					
					
				}
			}
			
			
		}

	}
}
