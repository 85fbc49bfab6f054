/*
 * While a storm is active, adds up frame time and spawns an asteroid prefab each time the total
 * exceeds spawnIterations seconds.
 */
using UnityEngine;

public class AsteroidManager : MonoBehaviour {

	public bool isStormActive;
	public GameObject asteroidPrefab;
	public float timeSinceLastAsteroid;
	public float spawnIterations;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isStormActive) {
			timeSinceLastAsteroid += Time.deltaTime;

			if (timeSinceLastAsteroid > spawnIterations) {
				SpawnAsteroid ();
			}
		}
	}

	public void SpawnAsteroid() {
		// Resetting here means a direct call to SpawnAsteroid also restarts the interval.
		timeSinceLastAsteroid = 0f;

		// In viewport units, y of 1.3 to 1.7 is above the top edge of the view, and x above 1 is
		// past the right edge.
		Vector3 spawnPosition = new Vector3 (Random.Range (0.3f, 2.5f), Random.Range (1.3f, 1.7f));
		spawnPosition = Camera.main.ViewportToWorldPoint (spawnPosition);
		spawnPosition.z = 0;

		Instantiate (asteroidPrefab, spawnPosition, transform.rotation);
	}
}
