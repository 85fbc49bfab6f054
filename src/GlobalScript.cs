using UnityEngine;

public class GlobalScript : MonoBehaviour {

    public WrestlingGameControllerScript.WrestlingGameType currentGlobalGameType;


	public int vsP1Scr;
	public int vsP2Scr;
	public int gameNumber;
	
	// Use this for initialization
	void Start () {
		gameNumber = 0;
		DontDestroyOnLoad (this.gameObject);
        currentGlobalGameType = WrestlingGameControllerScript.WrestlingGameType.Demo;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
