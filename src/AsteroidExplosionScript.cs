/*
 * On start, pushes every object tagged "Player 1" or "Player 2" away from a point five units below
 * this object, with a push that falls off linearly with distance and is zero at or beyond range.
 */
using UnityEngine;

public class AsteroidExplosionScript : MonoBehaviour {

	public float force;
	public float range;
	// Use this for initialization
	void Start () {
		foreach (GameObject player in GameObject.FindGameObjectsWithTag ("Player 1")) {
			AddExplosionForce (player.GetComponent<Rigidbody2D> (), force, new Vector3 (transform.position.x, (transform.position.y - 5), 0), range);
		}

		foreach (GameObject player in GameObject.FindGameObjectsWithTag ("Player 2")) {
			AddExplosionForce (player.GetComponent<Rigidbody2D> (), force, new Vector3 (transform.position.x, (transform.position.y - 5), 0), range);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
	{
		var dir = (body.transform.position - expPosition);
		// Linear falloff: with range 10 and a body 4 units away, calc = 1 - 0.4 = 0.6; at 10 or
		// more units it is clamped to 0.
		float calc = 1 - (dir.magnitude / expRadius);
		if (calc <= 0) {
			calc = 0;
		}

		// The push runs along the unit vector from the blast point to the body, so distance
		// changes only its strength, never its direction.
		body.AddForce (dir.normalized * expForce * calc);
	}
}
