/*
 * Sends an asteroid diagonally down and left at its speed, and on its first collision spawns a
 * blast one unit below it and stops its particles.
 */
using UnityEngine;

public class AsteroidScript : MonoBehaviour {

	public GameObject blastPrefab;
	public int speed;

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (-speed, -speed);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D collision) {
		Instantiate (blastPrefab, new Vector3 (transform.position.x, transform.position.y - 1, 0), transform.rotation);

		GetComponent<ParticleSystem> ().Stop ();

		// Removing the collider and body takes the object out of physics, so it cannot collide
		// again.
		Destroy(GetComponent<Collider2D> ());
		Destroy(GetComponent<Rigidbody2D> ());
	}
}
