/*
 * Drives the match ball. It counts time spent nearly still on the ground, flickers the sprite as a
 * warning, and sends the ball back to its spawn point when that time runs out or the ball enters
 * the bounds trigger. After each respawn, physics stays off for initialFlickerTime seconds while
 * the sprite flickers. Hits on players or on the named leg and head objects add a small push along
 * the current heading and play a sound. Entering a goal trigger halves the time scale and reports
 * the scoring side to the RuleManager.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	public float initialFlickerTime = 3f;
	public float timeGrounded;
	public float timeBeforeReset;
	public float timeBeforeFlicker;
	public float timeLifespan;
	public bool shouldFlicker;

	public GameObject spawnPoint;

	public bool shouldRespawn;

	public int currentPlayer;

	public GameObject lastToucher;

	public RuleManager ruleManager;

	public float storedTimeScale;
	// Use this for initialization
	void Start () {
		storedTimeScale = Time.timeScale;
	}

	public void Respawn() {
		timeGrounded = 0;
		timeLifespan = 0;

		// The same delay also drives the post-spawn flicker in Update, because timeLifespan is
		// reset to zero here.
		Invoke ("EnablePhysics", initialFlickerTime);

		GetComponent<Rigidbody2D> ().isKinematic = true;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Collider2D> ().enabled = false;
		transform.position = spawnPoint.transform.position;
	}

	void EnablePhysics() {
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Collider2D> ().enabled = true;

		// Switching the object off and back on runs each component's OnDisable and OnEnable.
		gameObject.SetActive (false);
		gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		timeLifespan += Time.deltaTime;

		// The branches run in priority order: reset, then the grounded warning flicker, then the
		// post-spawn flicker. When shouldRespawn is false, the first two branches change nothing
		// and leave shouldFlicker as it was.
		if (timeGrounded > timeBeforeReset) {
			if (shouldRespawn) {
				Respawn ();
			}
		} else if (timeGrounded > timeBeforeFlicker) {
			if (shouldRespawn) {
				shouldFlicker = true;
			}
		}
		else if (timeLifespan < initialFlickerTime) {
			shouldFlicker = true;
		}
		else {
			shouldFlicker = false;
		}

		if (shouldFlicker) {
			// The sprite toggles once per frame, so the flicker speed follows the frame rate.
			GetComponent<SpriteRenderer> ().enabled = !GetComponent<SpriteRenderer> ().enabled;
		} else {
			GetComponent<SpriteRenderer> ().enabled = true;
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		Collider2D coll = collision.collider;

		if (coll.gameObject.name.Equals ("Leg 02 - Leg Long Nude") || coll.gameObject.name == "Leg 01 - Leg Long Nude") {
			Vector2 direction = GetComponent<Rigidbody2D> ().velocity.normalized * 100;
			GetComponent<Rigidbody2D> ().AddForce (direction, ForceMode2D.Force);
			GetComponent<AudioSource> ().Play ();
		} else if (coll.gameObject.name == "Head") {
			Vector2 direction = GetComponent<Rigidbody2D> ().velocity.normalized * 100;
			GetComponent<Rigidbody2D> ().AddForce (direction, ForceMode2D.Force);
			GetComponent<AudioSource> ().Play ();
		} else if (coll.gameObject.tag == "Player 1" || coll.gameObject.tag == "Player 2") {
			Vector2 direction = GetComponent<Rigidbody2D> ().velocity.normalized * 100;
			GetComponent<Rigidbody2D> ().AddForce (direction, ForceMode2D.Force);
			GetComponent<AudioSource> ().Play ();
		}  
	}

	void OnCollisionStay2D(Collision2D collision) {
		Collider2D coll = collision.collider;
		if (coll.gameObject.tag == "Ground") {
			// Only near-still contact counts, so a ball rolling along the ground builds up no rest
			// time.
			if (GetComponent<Rigidbody2D> ().velocity.magnitude < 0.1f) {
				timeGrounded += Time.deltaTime;
			}
		}
	}

	void OnCollisionExit2D(Collision2D collision) {
		Collider2D coll = collision.collider;
		if (coll.gameObject.tag == "Ground") {
			timeGrounded = 0;
			shouldFlicker = false;
			GetComponent<SpriteRenderer> ().enabled = true;
		}
		else if (coll.gameObject.tag == "Team 01" || coll.gameObject.tag == "Team 02") {
			lastToucher = coll.gameObject;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Left Goal Trigger") {
			Time.timeScale = 0.5f;
			ruleManager.PlayerScored (gameObject, 2);
		}
		else if (other.gameObject.tag == "Right Goal Trigger") {
			Time.timeScale = 0.5f;
			ruleManager.PlayerScored (gameObject, 1);
		}
		else if (other.gameObject.tag == "Bounds") {
			Respawn ();
		}
	}
}
