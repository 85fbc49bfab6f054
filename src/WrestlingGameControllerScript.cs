/*
 * Runs one match scene of a ragdoll wrestling game. Start reads the game type from the shared
 * Global object, sets up scoreboards and music, and Update then spawns CPU wrestlers or props on a
 * timer once a 4.5 second intro has passed, while FixedUpdate sinks the ring after 20 seconds.
 * Kills arrive through PlayerScored and losses through DisplayEndScreen or GameOver, which update
 * scores, PlayerPrefs top scores and the end-screen HUD. VS round scores are kept on the Global
 * object so they outlive reloads, and mode changes and new rounds work by setting the global type
 * and reloading "Wrestling Main".
 */
using UnityEngine;
using UnityEngine.Advertisements;
using TMPro;

public class WrestlingGameControllerScript : MonoBehaviour {

	public GameObject cpuWrestlerPrefab;
	public GameObject[] cpuWrestlers;
	public GameObject[] playerWrestlers;
	/// <summary>
	/// Indexed by role: 0 single-player HUD, 1 two-player HUD (COOP and VS), 2 demo HUD, 3 pause
	/// panel, 4 end screen; the array needs at least five entries.
	/// </summary>
	public GameObject[] playerHUDS;
	public GameObject player2Scoreboard;
	
	/// <summary>
	/// Seconds since the last spawn; Update adds to it after the intro and SpawnWrestler sets it
	/// back to 0.
	/// </summary>
	public float accumulator;
	public float spawnRate;
	/// <summary>
	/// Seconds since the scene loaded; it gates the intro (4.5 s) and the sinking ring (20 s).
	/// </summary>
	public float matchTime;
	public GameObject wrestlingRing;
	public WrestlingGameType currentGameType;
	
	/// <summary>
	/// Kill count in single player, the shared count in COOP, and a copy of the global VS round
	/// score in VS.
	/// </summary>
	public int scrP1;
	public int scrP2;
	
	public int scrTop;
	public int scrTopCOOP;

	public int vsWinThreshold;
	/// <summary>
	/// Used only in COOP, where the game ends once both flags are set.
	/// </summary>
	public bool isPlayer1Dead = false;
	public bool isPlayer2Dead = false;
	public TextMeshPro tmLblScrP1;
	public TextMeshPro tmLblScrP2;
	
	public TextMeshPro tmLblTopScr;
	public TextMeshPro tmLblTopScrDescription;
	public TextMeshPro tmLblScrP1Description;
	public TextMeshPro tmLblScrP2Description;

	public GameObject globalPrefab;
	public GlobalScript globalConstants;
	public bool isPropsOn;
	public GameObject[] props;

	public GameObject introPanel;
	public bool hasStarted = false;

	public string playerLostTag;
	public GameObject btnViewReplay;
	public GameObject btnRestart;
	public GameObject btnContinue;
	public UILabel lblFinalScore;
	public UILabel lblRoundEndText;
	public GameObject highScoreText;
	/// <summary>
	/// Set when a score beats the stored top score; the end screen shows highScoreText from it.
	/// </summary>
	public bool isPersonalBest;
	
	/// <summary>
	/// Blocks a second end screen and stops PlayerScored from counting kills after the match ends.
	/// </summary>
	public bool isGameOver = false;

	public UISprite sprEndBanner;

	/// <summary>
	/// Demo is the title-screen mode: both wrestlers are shown with the demo HUD, and it is also
	/// where VS scores are reset.
	/// </summary>
	public enum WrestlingGameType{SinglePlayer, TwoPlayerVS, TwoPlayerCOOP, Demo}

	public GameObject musicManagerPrefab;
	public MusicManager thisMusicManager;


	//Everyplay methods
	public void StartRecordingReplay(){
		if (Everyplay.IsRecordingSupported()){
			btnViewReplay.SetActive (true);
			Everyplay.StartRecording();
		}else{
			btnViewReplay.SetActive (false);
		}
	}
	
	public void StopRecordingReplay(){
		Everyplay.StopRecording();
	}

	public void ShowReplay(){
		Everyplay.SetMetadata("score", scrP1);
		Everyplay.PlayLastRecording();
	}

	// Use this for initialization
	void Start () {
	
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		
		// Reuses a music manager left over from an earlier scene and creates one only if none is
		// found.
		GameObject thisMusicObj = GameObject.FindGameObjectWithTag ("Music Manager");
		if (thisMusicObj == null) {
			thisMusicObj = (GameObject)GameObject.Instantiate (musicManagerPrefab);
		}
		thisMusicManager = thisMusicObj.GetComponent<MusicManager> ();



		//Check if a Global has been made from intro
		GameObject thisGlobal = GameObject.FindGameObjectWithTag("Global");
		
		//Make Global if doesn't exist - for testing purposes
		if (thisGlobal == null){
			thisGlobal = (GameObject)GameObject.Instantiate(globalPrefab);
			
		}
		globalConstants = thisGlobal.GetComponent<GlobalScript> ();
		// Start reads the mode from the global object, so the Begin methods must set it before
		// reloading the scene.
		currentGameType = globalConstants.currentGlobalGameType;	



		Application.targetFrameRate = 60;
		// PlayerPrefs.GetInt returns 0 for a key that has never been saved, so a first run starts
		// with a top score of 0.
		scrTop = PlayerPrefs.GetInt ("Top Score SP");
		scrTopCOOP = PlayerPrefs.GetInt ("Top Score COOP");
		tmLblTopScr.text = scrTop.ToString ();

			thisMusicManager.PlayMainMusic ();
		
		// Demo shows its HUD at once; the other modes show the intro panel, and Update turns on
		// their HUD when the intro ends.
		if (currentGameType == WrestlingGameType.Demo) {

			SetupScoreboards();
			SetupHUDS ();



	
		} else {
			SetupScoreboards();
				introPanel.SetActive(true);
			isGameOver = false;

		}

	}

	void FixedUpdate(){

		if (matchTime > 20) {
			wrestlingRing.transform.Translate (new Vector3 (0, -0.01f, 0));
		}
		
	}





	// Update is called once per frame
	void Update () {
		matchTime += Time.deltaTime;
		if (matchTime > 4.5) {
			accumulator += Time.deltaTime;
			// hasStarted makes SetupHUDS run only once, on the first frame past 4.5 seconds.
			if (hasStarted == false){
				hasStarted = true;
				

					SetupHUDS();

			}
			
			// VS rounds are player against player, so nothing is spawned. With spawnRate 2, a
			// spawn comes about every 2 seconds, since SpawnWrestler resets accumulator.
			if ((currentGameType != WrestlingGameType.TwoPlayerVS) && (accumulator > spawnRate)) {
				SpawnWrestler ();
				
			}
		}
	
	
	}

	public void BeginSinglePlayer(){
		globalConstants.currentGlobalGameType = WrestlingGameType.SinglePlayer;
		Application.LoadLevel ("Wrestling Main");
	}

	public void BeginVS(){
		globalConstants.currentGlobalGameType = WrestlingGameType.TwoPlayerVS;
		Application.LoadLevel ("Wrestling Main");
	}

	public void BeginCOOP(){
		globalConstants.currentGlobalGameType = WrestlingGameType.TwoPlayerCOOP;
		Application.LoadLevel ("Wrestling Main");
	}

	public void BeginTitle(){
		StopRecordingReplay();
		// PauseGame sets the time scale to 0, so it is restored here before leaving for the title.
		Time.timeScale = 1;
		globalConstants.currentGlobalGameType = WrestlingGameType.Demo;
		Application.LoadLevel ("Wrestling Main");
	}
	
	public void SetupScoreboards(){
		// Demo is checked in its own if; it matches none of the else-if branches below.
		if (currentGameType == WrestlingGameType.Demo) {

			//Show all wrestlers in demo mode
			playerWrestlers [0].SetActive(true);
			playerWrestlers [1].SetActive(true);

			player2Scoreboard.SetActive(false);
			tmLblTopScrDescription.text = "Top Score";
			tmLblTopScr.text = scrTop.ToString ();
			
			// Going back to the title clears the VS round scores held on the global object.
			globalConstants.vsP1Scr = 0;
			globalConstants.vsP2Scr = 0;
		}

		if (currentGameType == WrestlingGameType.SinglePlayer) {
			playerWrestlers [0].SetActive(true);
			playerWrestlers [1].SetActive (false);
			player2Scoreboard.SetActive(false);
			tmLblTopScrDescription.text = "Top Score";
			tmLblTopScr.text = scrTop.ToString ();
			
			StartRecordingReplay();
		} else if (currentGameType == WrestlingGameType.TwoPlayerCOOP) {
			playerWrestlers [0].SetActive(true);
			playerWrestlers [1].SetActive(true);
			player2Scoreboard.SetActive(false);
			tmLblTopScrDescription.text = "Top COOP Score";
			tmLblScrP1Description.text = "COOP Score";
			tmLblTopScr.text = scrTopCOOP.ToString();
			StartRecordingReplay();
		} else if (currentGameType == WrestlingGameType.TwoPlayerVS) {
			playerWrestlers [0].SetActive(true);
			playerWrestlers [1].SetActive(true);
			player2Scoreboard.SetActive(true);
			tmLblTopScrDescription.text = "First to";
			tmLblTopScr.text = vsWinThreshold.ToString ();
			
			// Round scores come from the global object so they carry over when Continue reloads
			// the scene.
			scrP1 = globalConstants.vsP1Scr;
			scrP2 = globalConstants.vsP2Scr;
			tmLblScrP1.text = scrP1.ToString ();
			tmLblScrP2.text = scrP2.ToString ();
			StartRecordingReplay();
		}
	}

	public void SetupHUDS(){

		if (currentGameType == WrestlingGameType.Demo) {
			
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(false);
			playerHUDS [2].SetActive(true);
		}
		
		if (currentGameType == WrestlingGameType.SinglePlayer) {

			playerHUDS [0].SetActive(true);
			playerHUDS [1].SetActive (false);
			playerHUDS [2].SetActive (false);
		} else if (currentGameType == WrestlingGameType.TwoPlayerCOOP) {
			
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(true);
			playerHUDS [2].SetActive (false);
		} else if (currentGameType == WrestlingGameType.TwoPlayerVS) {
			
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(true);
			playerHUDS [2].SetActive(false);
		}
	}

	public void SpawnWrestler(){
		accumulator = 0;
		GameObject thisWrestler;
		// The integer overload gives 0 to 99, so with props on, values 0 to 9 (10 in 100) spawn a
		// random prop instead of a wrestler.
		float prob = Random.Range (0, 100);
		if(isPropsOn == true && prob < 10.0f) {

			thisWrestler = (GameObject)Instantiate (props[Random.Range (0, props.Length)]);
			
		}else{
			thisWrestler = (GameObject)Instantiate(cpuWrestlerPrefab);
			
			// Uniform scale between 1.25 and 2.25 times the prefab size.
			float sizeModifier = Random.Range (1.25f, 2.25f);
			thisWrestler.transform.localScale = new Vector3 (sizeModifier, sizeModifier, sizeModifier);
			// A spawned wrestler does not look up the music manager itself, so it is handed one
			// here for its hit sounds.
			thisWrestler.GetComponent<WrestlingMainChar2D> ().thisMusicManager = thisMusicManager;
				}
		
	
		// Viewport x from 0.2 to 0.8 keeps the spawn away from the side edges, and y 1.5 is above
		// the top of the view, so the object drops in.
		Vector3 targetPos = Camera.main.ViewportToWorldPoint(new Vector3 (Random.Range (0.2f, 0.8f), 1.5f, 1f));
		
		
		// The z of 1 is only the distance used for the viewport conversion; objects are then
		// placed on the z = 0 plane.
		targetPos.z = 0;
		thisWrestler.transform.position = targetPos;
	}



	//Opens ending canvas
	public void DisplayEndScreen(string playerTag){




		// Each mode branch also requires isGameOver to be false, so repeated loss reports after
		// the match ends do nothing.
		if (currentGameType == WrestlingGameType.SinglePlayer && isGameOver == false) {
			thisMusicManager.PlayWinMusic ();
			globalConstants.gameNumber ++;
			playerLostTag = playerTag;


			Everyplay.StopRecording();

			// An ad is shown only on every third game (gameNumber 3, 6, 9…), and only when one is
			// ready.
			if(Advertisement.IsReady() &&(globalConstants.gameNumber % 3) ==0){
				Advertisement.Show();
			}
            

			isGameOver = true;

			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(false);
			playerHUDS [2].SetActive (false);
			playerHUDS [3].SetActive(false);
			playerHUDS [4].SetActive(true);
			lblFinalScore.text = "You scored " + scrP1.ToString () + "!";

			if (isPersonalBest == true){
				highScoreText.SetActive(true);
			}else{
				highScoreText.SetActive(false);
			}

		}else if (currentGameType == WrestlingGameType.TwoPlayerCOOP  && isGameOver == false) {
			
			playerLostTag = playerTag;

			// In COOP, the first player to fall only sets a flag; the end screen waits until both
			// are down.
			if (playerTag == "Player 1"){
				isPlayer1Dead = true;
			}else if (playerTag == "Player 2"){
				isPlayer2Dead = true;
			}

			if (isPlayer1Dead == true && isPlayer2Dead == true){
			
				globalConstants.gameNumber ++;
				isGameOver = true;
				playerHUDS [0].SetActive(false);
				playerHUDS [1].SetActive(false);
				playerHUDS [2].SetActive(false);
				playerHUDS [3].SetActive(false);
				playerHUDS [4].SetActive(true);
				lblFinalScore.text = "You both scored " + scrP1.ToString () + "!";
				
				if (isPersonalBest == true){
					highScoreText.SetActive(true);
				}else{
					highScoreText.SetActive(false);
				}
			}
		}else if (currentGameType == WrestlingGameType.TwoPlayerVS && isGameOver == false) {
			globalConstants.gameNumber ++;
			playerLostTag = playerTag;
			
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(false);
			playerHUDS [2].SetActive(false);
			playerHUDS [3].SetActive(false);
			playerHUDS [4].SetActive(true);
			btnContinue.SetActive(true);
			btnRestart.SetActive(false);
			highScoreText.SetActive(false);

			// The tag names the loser, so a "Player 1" loss gives Player 2 the point, and the
			// reverse.
			if (playerTag == "Player 1"){
				globalConstants.vsP2Scr ++;
				lblRoundEndText.text = "Player 2 wins the round!";
				sprEndBanner.color = Color.blue;
			}else if (playerTag == "Player 2"){
				
				globalConstants.vsP1Scr ++;
				lblRoundEndText.text = "Player 1 wins the round!";
				sprEndBanner.color = Color.red;
			}
			lblFinalScore.text = "Player 1 Score: " + globalConstants.vsP1Scr.ToString () + "\nPlayer 2 Score: " + globalConstants.vsP2Scr.ToString ();
			isGameOver = true;
			
			// Reaching vsWinThreshold ends the match: Continue is swapped for Restart. Player 1 is
			// checked first.
			if ( globalConstants.vsP1Scr >= vsWinThreshold){
				lblRoundEndText.text = "Player 1 wins!!";
				sprEndBanner.color = Color.red;
				btnContinue.SetActive(false);
				btnRestart.SetActive(true);
			}else  if ( globalConstants.vsP2Scr >= vsWinThreshold){
				lblRoundEndText.text = "Player 2 wins!!";
				sprEndBanner.color = Color.blue;
				btnContinue.SetActive(false);
				btnRestart.SetActive(true);
			}


		}
		

	}


	//Ignores ending screen completely
	public void GameOver(string playerTag){

		// Reloads the scene directly instead of showing the end screen.
		if (currentGameType == WrestlingGameType.SinglePlayer) {

			Application.LoadLevel ("Wrestling Main");

			
		}else if (currentGameType == WrestlingGameType.TwoPlayerCOOP){
			
			if (playerTag == "Player 1"){
				isPlayer1Dead = true;
			}else if (playerTag == "Player 2"){
				isPlayer2Dead = true;
			}

			if (isPlayer1Dead == true && isPlayer2Dead == true){
				Application.LoadLevel ("Wrestling Main");
			}
			

			
		}else if (currentGameType == WrestlingGameType.TwoPlayerVS){

			if (playerTag == "Player 1"){
				globalConstants.vsP2Scr ++;
			}else if (playerTag == "Player 2"){
				
				globalConstants.vsP1Scr ++;
			}


			
			// When a player reaches the threshold, the mode is set to Demo so the reload opens on
			// the title.
			if (globalConstants.vsP1Scr >= vsWinThreshold || globalConstants.vsP2Scr >= vsWinThreshold){
				globalConstants.currentGlobalGameType = WrestlingGameType.Demo;
				Application.LoadLevel ("Wrestling Main");

			}

			Application.LoadLevel ("Wrestling Main");
		}
		
	}

	public void PlayerScored(GameObject killed){

		// In COOP only objects tagged "CPU" count; in single player every killed object counts.
		if(currentGameType == WrestlingGameType.TwoPlayerCOOP){
			if (killed.tag == "CPU" && !isGameOver) {

				scrP1++;
				tmLblScrP1.text = scrP1.ToString ();
				if (scrP1 > scrTopCOOP){
					scrTopCOOP = scrP1;
					// The new top score is saved at once, not at the end of the match.
					PlayerPrefs.SetInt ("Top Score COOP", scrTopCOOP);
					isPersonalBest = true;
					tmLblTopScr.text = scrTopCOOP.ToString ();
					isPersonalBest = true;
				}
			}
		}else if (currentGameType == WrestlingGameType.SinglePlayer && !isGameOver) {
			scrP1++;
			tmLblScrP1.text = scrP1.ToString ();
			if (scrP1 > scrTop){
				scrTop = scrP1;
				PlayerPrefs.SetInt ("Top Score SP", scrTop);
				tmLblTopScr.text = scrTop.ToString ();
				isPersonalBest = true;
			}
		}




		// The killed object is destroyed in every mode, whether or not it was scored.
		Destroy (killed);
	}
	
	/// <summary>
	/// Freezes the game with a time scale of 0 and shows the pause panel (HUD 3).
	/// </summary>
	public void PauseGame(){
		Everyplay.PauseRecording();
		Time.timeScale = 0;
		
		playerHUDS [0].SetActive(false);
		playerHUDS [1].SetActive(false);
		playerHUDS [2].SetActive(false);
		playerHUDS[3].SetActive(true);
	}
	
	public void UnpauseGame(){
		Everyplay.ResumeRecording();
		// Brings back the HUD that matches the mode; Demo is not handled, so its HUD stays hidden.
		if (currentGameType == WrestlingGameType.SinglePlayer) {
			
			playerHUDS [0].SetActive(true);
			playerHUDS [1].SetActive(false);
			playerHUDS [2].SetActive(false);
			playerHUDS[3].SetActive(false);
		}else if (currentGameType == WrestlingGameType.TwoPlayerCOOP){
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(true);
			playerHUDS [2].SetActive(false);
			playerHUDS[3].SetActive(false);
			
			
			
		}else if (currentGameType == WrestlingGameType.TwoPlayerVS){
			playerHUDS [0].SetActive(false);
			playerHUDS [1].SetActive(true);
			playerHUDS [2].SetActive(false);
			playerHUDS[3].SetActive(false);
		}
		Time.timeScale = 1;
	}


	//Called from continue button in VS win/loss screen. Starts the next round.
	public void Continue(){

		// Global VS scores are kept, so the reloaded scene starts the next round with the running
		// totals.
		StopRecordingReplay();
		Application.LoadLevel ("Wrestling Main");
	}
	
	//Called from restart button in VS win/loss screen. Resets match.
	public void Restart(){

		StopRecordingReplay();
		// Both the local copies and the global VS scores are zeroed, so the reloaded scene starts
		// at 0–0.
		scrP1 = 0;
		scrP2 = 0;
		globalConstants.vsP1Scr = 0;
		globalConstants.vsP2Scr = 0;
		Application.LoadLevel ("Wrestling Main");
	}
}
