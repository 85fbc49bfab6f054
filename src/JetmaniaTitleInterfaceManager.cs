/*
 * Drives the title menu. On start it fixes 60 fps, slows time to a quarter, and finds or creates
 * the player manager object that carries choices into the match. Player-count buttons store 1 or 2
 * and show team selection, and team-size buttons store 1, 2 or 3 and then load the main scene,
 * where the rule manager reads both values. The other handlers swap panels or open Everyplay and
 * external pages.
 */
using UnityEngine;

public class JetmaniaTitleInterfaceManager : MonoBehaviour {
	public GameObject jetmaniaPlayerManager;
	public GameObject jetmaniaPlayerManagerPrefab;
	public JetmaniaPlayerManager playerManagerScript;
	//Panels
	public GameObject InitialSelectionPanel;
	public GameObject TeamSelectionPanel;
	public GameObject HowToPlayPanel;
	public GameObject LoadingPanel;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		Time.timeScale = 0.25f;
		jetmaniaPlayerManager = GameObject.FindGameObjectWithTag ("Jetmania Player Manager");
		if (jetmaniaPlayerManager == null) {
			jetmaniaPlayerManager = (GameObject)Instantiate (jetmaniaPlayerManagerPrefab);
		}
		// Kept across scene loads so the rule manager can find it by tag; LoadTitleMenu destroys
		// it when returning here.
		DontDestroyOnLoad (jetmaniaPlayerManager);
		playerManagerScript = jetmaniaPlayerManager.GetComponent<JetmaniaPlayerManager> ();
		
	}
	//Save game options, and then move onto Team Size selection
	public void OnePlayerSelected() {
		playerManagerScript.numberofPlayers = 1;
		ActivateTeamSelect ();
	}
	public void TwoPlayerSelected() {
		playerManagerScript.numberofPlayers = 2;
		ActivateTeamSelect ();
	}
	
	void Update () {
		
	}
	
	//Management on Screens
	
	public void ActivateTeamSelect() {
		InitialSelectionPanel.SetActive (false);
		TeamSelectionPanel.SetActive (true);
	}
	
	public void ActivatePlayerSelect() {
		InitialSelectionPanel.SetActive (true);
		TeamSelectionPanel.SetActive (false);
	}
	
	public void Set1vs1() {
		playerManagerScript.teamSize = 1;
		LoadMatch ();
	}
	
	public void Set2vs2() {
		playerManagerScript.teamSize = 2;
		LoadMatch ();
	}
	
	public void Set3vs3() {
		playerManagerScript.teamSize = 3;
		LoadMatch ();
	}
	
	private void LoadMatch() {
		LoadingPanel.SetActive (true);
		Application.LoadLevel ("Jetmania Main");
	}
	
	public void LoadHowTo() {
		TeamSelectionPanel.SetActive (false);
		HowToPlayPanel.SetActive (true);
	}
	
	public void HideHowTo() {
		TeamSelectionPanel.SetActive (true);
		HowToPlayPanel.SetActive (false);
	}
	
	public void LoadEveryplay() {
		Everyplay.Show ();
	}
	
	public void LoadFacebook() {
		Application.OpenURL ("https://www.facebook.com/pages/Example-Studio/000000000000000");
	}
	
	public void LoadTwitter() {
		Application.OpenURL ("https://twitter.com/EXAMPLE_STUDIO");
	}
}
