using UnityEngine;
public class JetmaniaPlayerManager : MonoBehaviour {

	public int numberofPlayers;
	public int teamSize;
	public GameObject adManager;
	public GameObject adManagerPrefab;

	// Use this for initialization
	void Start () {
		// An ad manager left from an earlier scene is reused rather than duplicated, and is kept
		// across every later scene load.
		adManager = GameObject.FindGameObjectWithTag ("Ad Manager");
		if (adManager == null) {
			adManager = (GameObject)Instantiate (adManagerPrefab);
		}
		DontDestroyOnLoad (adManager);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
