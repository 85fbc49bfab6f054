/*
 * Referees a match in the main scene. Start copies player count and team size from the persisted
 * player manager and finds or creates the score manager. It marks the second team as CPU in
 * one-player games, then randomizes asteroids, speed and gravity and labels the scoreboard. While
 * currentState is Playing, FixedUpdate counts down matchTime to a draw, and PlayerDeath hands a
 * wiped-out team's round to PlayerScored, which asks ScoreManager whether the match is won.
 * currentState also gates fireworks and the slowdown between rounds.
 */
using UnityEngine;
using System;

public class JetmaniaRuleManager : MonoBehaviour {
	public int teamSize;
	public int numberOfPlayers;
	public GameState currentState;
	public bool proMode;
	public bool endlessMode;
	/// <summary>
	/// Member order matters: SetupGravity casts a random integer from 0 to 4 to this enum, so each
	/// of the five values is equally likely.
	/// </summary>
	public enum Gravity {Normal, Low, VeryLow, Reverse, Zero}
	public Gravity currentGravity;
	/// <summary>
	/// SetupGameSpeed casts Random.Range(0, 2), which yields 0 or 1, to this enum, so these two
	/// members must keep this order.
	/// </summary>
	public enum GameSpeed {Normal, Slow}
	public GameSpeed currentGameSpeed;

	public int matchTime;
	
	/// <summary>
	/// SetupTeamSize reads indexes 0 to 2, so each array needs at least three entries, each
	/// carrying TFHealthController and JetpackMainCharacter2D.
	/// </summary>
	public GameObject[] player1Players;
	public GameObject[] player2Players;

	public GameObject[] player1Buttons;
	public GameObject[] player2Buttons;

	public string player1Name;
	public string player2Name;
	
	public Scoreboard scoreBoard;
	public WeatherManager weatherManager;
	public ScoreManager scoreManager;
	public GameObject scoreManagerPrefab;
	public GameObject fireworkPrefab;
	public UserInterfaceController interfaceController;
	public string conditionString;
	public TeamManagerScript teamManager;
	public enum GameState {Intro, Playing, Scored, Draw, GameOver, Paused};

	public JetmaniaPlayerManager gameOptionsManager;
	public int player1Deaths;
	public int player2Deaths;

	public bool asteroidStorm;
	public AsteroidManager asteroidManager;
	public string asteroidSBString;

	// Use this for initialization
	void Start () {
		// StopRecording, invoked when a round ends, closes this recording so ViewReplay can play
		// it.
		Everyplay.StartRecording ();
		Application.targetFrameRate = 60;
		// With no player manager, numberOfPlayers and teamSize keep their inspector values and
		// gameOptionsManager stays unset.
		GameObject gameOptionsManagerGO = GameObject.FindGameObjectWithTag ("Jetmania Player Manager");
		if (gameOptionsManagerGO) {
			gameOptionsManager = gameOptionsManagerGO.GetComponent<JetmaniaPlayerManager>();
			numberOfPlayers = gameOptionsManager.numberofPlayers;
			teamSize = gameOptionsManager.teamSize;
		}

		interfaceController.NumberOfPlayers = numberOfPlayers;
		interfaceController.ProMode = proMode;
		interfaceController.SetupHUD ();
		currentState = GameState.Playing;
		// An existing score manager found by tag is reused; the prefab is instantiated only when
		// none is present.
		GameObject scoreManagerGO = GameObject.FindGameObjectWithTag ("Score Manager");
		if (scoreManagerGO == null) {
			scoreManagerGO = (GameObject)Instantiate(scoreManagerPrefab);
		} 
		scoreManager = scoreManagerGO.GetComponent<ScoreManager>();
		RefreshScoreboard ();

		player1Buttons = GameObject.FindGameObjectsWithTag ("Player 1 Buttons");
		player2Buttons = GameObject.FindGameObjectsWithTag ("Player 2 Buttons");

		//If only one player is selected, set the second player to have no buttons
		//and set the CPU mode to true.
		if (numberOfPlayers == 1) {
			player2Name = "CPU";
			foreach (GameObject button in player2Buttons) {
				button.SetActive(false);
			}
			foreach (GameObject playerGO in player2Players) {
				playerGO.GetComponent<JetpackMainCharacter2D>().isCPU = true;
			}
			
		} else {
			player2Name = "Player 2";
		}
		player1Name = "Player 1";

		// Must run before the conditions line is built, which reads the gravity and speed labels
		// and asteroidSBString set here.
		SetupTeamSize ();
		SetupAsteroids ();
		SetupGameSpeed ();
		SetupGravity ();
		
		// For example, Low Gravity, Normal Speed and no storm give "Low Gravity - Normal Speed -
		// No Asteroids".
		conditionString = scoreBoard.lblGravity.text + " - " + scoreBoard.lblSpeed.text + " - " + asteroidSBString;
		interfaceController.lblConditions.text = conditionString;
		scoreBoard.lblWeather.text = asteroidSBString;

		int p1 = scoreManager.player1Score;
		int p2 = scoreManager.player2Score;

		
		// Tried in order: 0-0 gives the opening message, 2-2 the even message and 0-3 a thrashing
		// one, while 0-2 fails the more-than-2 test and falls through to player 2's lead message.
		if (p1 == 0 && p2 == 0) {
			interfaceController.lblStartTitle.text = "First to 3 wins!";
		} else if (p1 == p2) {
			interfaceController.lblStartTitle.text = "Both teams are even!";
		} else if (p1 == 0 && p2 > 2) {
			interfaceController.lblStartTitle.text = player2Name + " is thrashing " + player1Name + "!";
		} else if (p2 == 0 && p1 > 2) {
			interfaceController.lblStartTitle.text =  player1Name + " is thrashing " + player2Name + "!";
		} else if (p1 > p2) {
			interfaceController.lblStartTitle.text = player1Name + " is in the lead!";
		} else if (p2 > p1) {
			interfaceController.lblStartTitle.text = player2Name + " is in the lead!";
		}

		scoreBoard.lblPlayer1.text = player1Name;
		scoreBoard.lblPlayer2.text = player2Name;
	}
	//Homemade function to apply settings to player amounts
	public void SetupTeamSize() {
		// Size 1 keeps index 0 on each side, and size 2 keeps indexes 0 and 1. Any other value,
		// including 3 from the title screen, leaves the scene's objects as they are. Health bars
		// are toggled along with their players.
		if (teamSize == 1) {
			player1Players[0].SetActive(true);
			player1Players[0].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player1Players[1].SetActive(false);
			player1Players[1].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
			player1Players[2].SetActive(false);
			player1Players[2].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
			player2Players[0].SetActive(true);
			player2Players[0].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player2Players[1].SetActive(false);
			player2Players[1].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
			player2Players[2].SetActive(false);
			player2Players[2].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
		} else if (teamSize == 2) {
			player1Players[0].SetActive(true);
			player1Players[0].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player1Players[1].SetActive(true);
			player1Players[1].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player1Players[2].SetActive(false);
			player1Players[2].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
			player2Players[0].SetActive(true);
			player2Players[0].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player2Players[1].SetActive(true);
			player2Players[1].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (true);
			player2Players[2].SetActive(false);
			player2Players[2].GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
		}
	}
	//Setup Asteroid Storm
	public void SetupAsteroids() {
		// Integer Random.Range excludes its upper bound, so this roll runs from 0 to 99 and a
		// storm comes 30 times in 100.
		if (UnityEngine.Random.Range (0,100) < 30) {
			float asteroidOption = UnityEngine.Random.Range (0,100);
			asteroidManager.isStormActive = true;
			// Storm rolls of 0 to 32 set spawnIterations 1, rolls of 33 to 65 set 5, and rolls of
			// 66 to 99 set 3.
			if (asteroidOption < 33) {
				asteroidSBString = "Heavy Asteroid Storm";
				asteroidManager.spawnIterations = 1.0f;
			} else if (asteroidOption < 66) {
				asteroidManager.spawnIterations = 5.0f;
				asteroidSBString = "Light Asteroid Storm";
			} else {
				asteroidManager.spawnIterations = 3.0f;
				asteroidSBString = "Asteroid Storm";
			}
		} else {
			asteroidSBString = "No Asteroids";
			asteroidManager.isStormActive = false;
		}
	}



	public void SetupGameSpeed() {
		// A 30-in-100 roll allows a change, then Normal or Slow is picked evenly, so Slow comes
		// about 15 times in 100.
		if (UnityEngine.Random.Range (0,100) < 30) {
			currentGameSpeed = (GameSpeed)UnityEngine.Random.Range (0, 2);
		} else {
			currentGameSpeed = GameSpeed.Normal;
		}
		if (currentGameSpeed == GameSpeed.Normal) {
			Time.timeScale = 1f;
			scoreBoard.lblSpeed.text = "Normal Speed";
		} else if (currentGameSpeed == GameSpeed.Slow) {
			Time.timeScale = 0.65f;
			scoreBoard.lblSpeed.text = "Low Speed";
		}
	}

	public void SetupGravity() {
		currentGravity = (Gravity)UnityEngine.Random.Range(0,5);
		if (currentGravity == Gravity.Normal ) {
			// Physics2D.gravity is a Vector2, so the z component is dropped.
			Physics2D.gravity = new Vector3(0f,-9.81f, 0f);
			scoreBoard.lblGravity.text = "Normal Gravity";
		} else if (currentGravity == Gravity.Low) {
			Physics2D.gravity = new Vector3(0f,-3.81f, 0f);
			scoreBoard.lblGravity.text = "Low Gravity";
		} else if (currentGravity == Gravity.VeryLow) {
			Physics2D.gravity = new Vector3(0f,-1f, 0f);
			scoreBoard.lblGravity.text = "Very Low Gravity";
		} else if (currentGravity == Gravity.Reverse) {
			Physics2D.gravity = new Vector3(0f, 5.81f, 0f);
			scoreBoard.lblGravity.text = "Reverse Gravity";
		} else {
			Physics2D.gravity = new Vector3(0f, 0f, 0f);
			scoreBoard.lblGravity.text = "Zero Gravity";
		}
	}

	void FixedUpdate() {
		if (currentState == GameState.Playing ) {
			// timeSinceLevelLoad counts scaled time from scene load and the cast truncates: with
			// matchTime 90 and 30.7 seconds elapsed, the label shows 60 secs.
			int currentTime = matchTime - (int)Time.timeSinceLevelLoad;
			if (currentTime > 0) {
				scoreBoard.lblTimeLeft.text = currentTime.ToString() + " secs";
			} else {
				GameDraw();
			}

		}
	}

	void Update () {
		// A 5-in-100 chance per frame gives about three tries a second at 60 fps. A firework
		// spawns only at GameOver with fewer than five present.
		if (UnityEngine.Random.Range(0,100) < 5) {
			int fireworkCount = GameObject.FindGameObjectsWithTag ("Firework").Length;
			if (currentState == GameState.GameOver && fireworkCount < 5) {
				GameObject firework = (GameObject)Instantiate(fireworkPrefab);
				firework.transform.position = new Vector3(UnityEngine.Random.Range(-18,18), UnityEngine.Random.Range(0,9), -10.0f);
			}
		}
		//Slow Down Time Between Rounds
		if (currentState == GameState.Scored) {
			// Reapplied every frame while Scored; SetupGameSpeed sets the time scale again when
			// the scene reloads.
			Time.timeScale = 0.5f;
		}
	}

	//Function to reset
	public void Reset() {
		interfaceController.loadingPanel.SetActive (true);
		Application.LoadLevel("Jetmania Main");
	}
	
	public void Rematch() {
		interfaceController.loadingPanel.SetActive (true);
		// Zeroing the scores before the reload is what distinguishes this from Reset.
		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;
		GameObject musicManagerGO = GameObject.FindGameObjectWithTag("Music Manager");
		if (musicManagerGO) {
		}
		Application.LoadLevel("Jetmania Main");
	}

	public void ViewReplay() {
		Everyplay.PlayLastRecording ();
	}

	public void LoadTitleMenu() {
		gameOptionsManager.adManager.GetComponent<JetmaniaAdManager> ().CreateBanner ();
		interfaceController.loadingPanel.SetActive (true);
		Time.timeScale = 1.25f;
		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;
		// The title screen then creates a fresh player manager from its prefab. The ad manager
		// this object kept alive is a separate object and stays.
		Destroy (gameOptionsManager.gameObject);
		GameObject musicManagerGO = GameObject.FindGameObjectWithTag("Music Manager");
		if (musicManagerGO) {
			musicManagerGO.GetComponent<MusicManager>().PlayMainMusic();
		}
		Application.LoadLevel ("Jetmania Title");
	}

	public void GameDraw() {
		// Invoke delays use scaled time, so under Slow speed the 1.5 seconds last longer in real
		// time.
		Invoke ("StopRecording", 1.5f);
		gameOptionsManager.adManager.GetComponent<JetmaniaAdManager>().CreateBanner();
		currentState = GameState.Draw;
		interfaceController.goalBanner.GetComponent<UISprite>().color = Color.white;
		interfaceController.lblGoal.text = "Draw"; 
		interfaceController.goalPanel.SetActive(true);
	}

	public void StopRecording() {
		Everyplay.StopRecording ();
	}

	public void PlayerScored(GameObject ball, int scorer) {
		// These two run on every call, even when the state check below ignores the score, for
		// example after the round is already decided.
		Invoke ("StopRecording", 1.5f);
		gameOptionsManager.adManager.GetComponent<JetmaniaAdManager>().CreateBanner();

		// Only the first result in a round scores. Scored also makes Update slow time.
		if (currentState == GameState.Playing) {
			currentState = GameState.Scored;
			if (scorer == 1) {
				interfaceController.lblGoal.text = player1Name + " wins the round";
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				scoreManager.player1Score++;
			} else {
				interfaceController.lblGoal.text = player2Name + " wins the round"; 
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				scoreManager.player2Score++;
			}
			//Check for win conditions before showing the goal dialog
			//After updating the score record
			if (scoreManager.CheckWinConditions()) {

				// The recording stop is also scheduled at 0.5 seconds, ahead of the 1.5-second
				// call. GameOver makes Update spawn fireworks instead of slowing time.
				Invoke ("StopRecording", .5f);
				Invoke("ShowFullscreenAd", .5f);
				currentState = GameState.GameOver;
				interfaceController.gameOverPanel.SetActive(true);
				GameObject musicManagerGO = GameObject.FindGameObjectWithTag("Music Manager");
				if (musicManagerGO) {
					musicManagerGO.GetComponent<MusicManager>().PlayWinMusic();
				}
				// Equal scores name player 2.
				if (scoreManager.player1Score > scoreManager.player2Score) {
					interfaceController.lblGameOver.text = player1Name + " wins!!!"; 
				} else {
					interfaceController.lblGameOver.text = player2Name + " wins!!!";  
				}
			} else {
				interfaceController.goalPanel.SetActive(true);
			}
			RefreshScoreboard ();
		}
	}

	public void ShowFullscreenAd() {
	}
	//Refereing function for players dying
	public void PlayerDeath(int playerNumber, GameObject player) {
		// Team 1 is checked first, so if both teams are fully dead, player 2 takes the round. The
		// dead count must equal teamSize exactly.
		if (CountTeam1Dead() == teamSize) {
			HideHealthbars();
			PlayerScored(player,2);
		} else if (CountTeam2Dead() == teamSize) {
			HideHealthbars();
			PlayerScored(player,1);
		}
	}
	//Counts the number of players on a team that is dead
	public int CountTeam1Dead() {
		int deadCount = 0;
		foreach (GameObject player in player1Players) {
			if (player.GetComponent<JetpackMainCharacter2D>().isDead) {
				deadCount++;
			}
		}
		return deadCount;
	}
	//Counts number of players on a team that is dead
	public int CountTeam2Dead() {
		int deadCount = 0;
		foreach (GameObject player in player2Players) {
			if (player.GetComponent<JetpackMainCharacter2D>().isDead) {
				deadCount++;
			}
		}
		return deadCount;
	}

	public void RefreshScoreboard() {
		scoreBoard.lblPlayer1Score.text = scoreManager.player1Score.ToString();
		scoreBoard.lblPlayer2Score.text = scoreManager.player2Score.ToString();
	}

	//Hides all the healthbars
	public void HideHealthbars() {
		foreach (GameObject player in player1Players) {
			player.GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
		}
		foreach (GameObject player in player2Players) {
			player.GetComponent<TFHealthController>().healthBar.gameObject.SetActive (false);
		}
	}

	public void Pause() {
		MonoBehaviour.print ("PAUSE");
		// Only the state changes, and Time.timeScale is left as it is. FixedUpdate skips the
		// countdown while Paused.
		currentState = GameState.Paused;
	}

	public void UnPause() {
		currentState = GameState.Playing;
	}
	

	
}
