/*
 * Turns collisions between the two players' bodies into damage and blood effects, except in
 * Jetpack mode. A hit counts only between different player tags and only while neither root's
 * MainCharacter3D is dead. Damage is sent by name to the root objects, where TFHealthController
 * receives it.
 */
using UnityEngine;

public class TFHitDetector : MonoBehaviour {



	public GameObject bloodParticleEffect;

	public Ground3D.Gametype currentGameType;

	public AudioSource collideSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D collision) {

	}

	void OnCollisionEnter(Collision collision) {

		// Detect player to player collision

		// Detect if it is a player whose touching

		string collideObjectTag =collision.collider.gameObject.transform.root.tag;

		if(collideObjectTag == "Player 1" || collideObjectTag == "Player 2") {
			GameObject collidedGameObject =collision.collider.gameObject.transform.root.gameObject;
			
			GameObject skeleton = gameObject.transform.root.gameObject;

			if(currentGameType == Ground3D.Gametype.Jetpack) {

			}
			else
			{

				if(!(collidedGameObject.tag == skeleton.tag)) {
					// If it is the opposing player
					if(!collidedGameObject.GetComponent<MainCharacter3D>().isDead && !skeleton.GetComponent<MainCharacter3D>().isDead) {

						// A hit from one of these two leg colliders costs this detector's own
						// character a flat 5, whatever the speed.
						if(collision.collider.gameObject.name == "Leg 02 - Leg" || collision.collider.gameObject.name == "Leg 02 - Leg Long Nude") {

							gameObject.transform.root.SendMessage("Damage", 5.0f);
							foreach (ContactPoint contact in collision.contacts)
							{
								Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);
							}
						}
						else if(collision.relativeVelocity.magnitude > 6f)
						{
							// Otherwise only impacts with a relative speed above 6 count, and each
							// character is hurt by the speed of the other's Skeleton.
							foreach (ContactPoint contact in collision.contacts)
							{
								Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);
							}
							gameObject.transform.root.SendMessage("Damage",collidedGameObject.GetComponent<MainCharacter3D>().Skeleton.velocity.magnitude);
							collision.gameObject.transform.root.SendMessage("Damage",skeleton.GetComponent<MainCharacter3D>().Skeleton.velocity.magnitude);
						}
						
					}
				}
			}
			


		}

	
	}

	void OnCollisionStay(Collision collision) {
	}
}
