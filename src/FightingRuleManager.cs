using UnityEngine;

public class FightingRuleManager : MonoBehaviour {


	public int numberOfPlayers;

	// Define the types of game state
	public enum GameState {
		Intro,			// This state is for the intro panel
		Playing,		// This state is for when the game is in action
		Scored,			// This state is for when a round has been won
		Draw,
		GameOver		// This state is for when the final round is won and the game over panel has been activated
	}

	// The current state of the game holds the current game state
	public GameState currentState;
	
	public bool proMode;
	// Set whether endless mode is activated
	public bool endlessMode;

	// Set whether long legs mode is activated
	public bool LongLegs;

	public enum Gravity
	{
		Normal,
		Low,
		High
	}
	
	public Gravity currentGravity;
	public enum Weather
	{
		Dry,
		Rain,
		Snow
	}
	
	public Weather currentWeather;
	public enum GameSpeed
	{
		Normal,
		Fast,
		Turbo,
		Slow
	}
	
	public GameSpeed currentGameSpeed;

	public int matchTime;

	// Player 1 team
	public GameObject[] player1Players;
	// Player 2 team
	public GameObject[] player2Players;

	// Player 1 controls
	public GameObject[] player1Buttons;
	// Player 2 controls
	public GameObject[] player2Buttons;

	public string player1Name;
	public string player2Name;

	
	// The scoreboard object that holds the UI info
	public Scoreboard scoreBoard;

	
	// The weather manager script that handles weather under the HUD
	public WeatherManager weatherManager;
	// The score manager holds the score even after the level has loaded
	public ScoreManager scoreManager;
	// Prefab of the score manager that is instantiated when none exists
	public GameObject scoreManagerPrefab;
	// Prefab of the firework object used to decorate the game over screen
	public GameObject fireworkPrefab;

	public UserInterfaceController interfaceController;
	
	public string conditionString;

	public TeamManagerScript teamManager;

	public GameOptionsManager gameOptionsManager;


	public int player1Deaths;
	public int player2Deaths;

	// Use this for initialization
	void Start () {

		Everyplay.StartRecording();
		Application.targetFrameRate = 60;

		// GET THE DATA TO SETUP THE GAME //

		// Retrieve data from the game options manager
		GameObject gOptions = GameObject.FindGameObjectWithTag("Game Options Manager");
		if (gOptions)
		{
			gameOptionsManager = gOptions.GetComponent<GameOptionsManager>();
			numberOfPlayers = gameOptionsManager.numberOfPlayers;
			proMode = gameOptionsManager.isProMode;
		}


		// SETUP THE HUD AND OTHER UI //
		interfaceController.ProMode = proMode;
		interfaceController.SetupHUD();

		// Set the current state to playing
		currentState = GameState.Playing;
		// Retrieve the score manager object from the scene
		GameObject sm = GameObject.FindGameObjectWithTag("Score Manager");

		// If the score manager does not exist than instantiate it
		if(sm == null)
		{
			sm = (GameObject)Instantiate(scoreManagerPrefab);
		}
		// Retrieve the score manager script from the score manager object
		scoreManager = sm.GetComponent<ScoreManager>();
		// Refresh the score boards displayed scores with the updated score board scores
		RefreshScoreboard();
		player1Buttons = GameObject.FindGameObjectsWithTag("Player 1 Buttons");
		player2Buttons = GameObject.FindGameObjectsWithTag("Player 2 Buttons");
		if (numberOfPlayers == 1)
		{
			player2Name = "CPU";
			foreach(GameObject player in player2Buttons)
			{
				player.SetActive(false);
			}
			foreach (GameObject player in player2Players)
			{
				player.GetComponent<MainCharacter3D>().isCPU = true;
			}
		}
		else
		{
			player2Name = "Player 2";
		}
		player1Name = "Player 1";

		// Setup the rule manager components that set up speed, legs, gravity and weather
		SetupGameSpeed();
		SetupLegMode();
		SetupGravity();
		SetupWeather();


		conditionString = scoreBoard.lblWeather.text + " - " + scoreBoard.lblGravity.text + " - "+scoreBoard.lblSpeed.text;
		// Set the conditions label in the HUD to the weather, gravity and speed conditions
		interfaceController.lblConditions.text = conditionString;

		int p1Score = scoreManager.player1Score;
		int p2Score = scoreManager.player2Score;

		if(p1Score == 0 && p2Score == 0)
		{
			interfaceController.lblStartTitle.text = "First to 5 wins!"; 
		}
		else if (p1Score == p2Score)
		{
			interfaceController.lblStartTitle.text = "Both teams are even!";
		}
		else if(p1Score == 0 && p2Score > 2)
		{
			interfaceController.lblStartTitle.text = player2Name + " is thrashing " + player1Name +"!";
		}
		else if(p2Score == 0 && p1Score > 2)
		{
			interfaceController.lblStartTitle.text = player1Name + " is thrashing " + player2Name +"!";
		}
		else if (p1Score >  p2Score)
		{
			interfaceController.lblStartTitle.text = player1Name + " is in the lead!";
		}
		else if (p2Score > p1Score)
		{
			interfaceController.lblStartTitle.text = player2Name + " is in the lead!";
		}

		scoreBoard.lblPlayer1.text = player1Name;
		scoreBoard.lblPlayer2.text = player2Name;
	}

	public void SetupWeather()
	{
		// Random weather
		this.currentWeather = (FightingRuleManager.Weather)Random.Range (0, 3);
		
		
		
		// Check the random condition and set the relavent weather
		if (this.currentWeather == FightingRuleManager.Weather.Rain)
		{
			weatherManager.SetRaining();
			scoreBoard.lblWeather.text = "Raining";
		}
		else if (this.currentWeather == FightingRuleManager.Weather.Snow)
		{
			weatherManager.SetSnowing();
			scoreBoard.lblWeather.text = "Snowing";
		}
		else if(this.currentWeather == FightingRuleManager.Weather.Dry)
		{
			weatherManager.SetDry();
			scoreBoard.lblWeather.text = "Dry";
		}
	}
	

	
	public void SetupLegMode()
	{
		this.LongLegs = false;
		
		// Check the leg mode and set the legs of all players
		if (LongLegs) 
		{
			foreach(GameObject player in player1Players)
			{
				player.GetComponent<MainCharacter3D>().SetLongLegs(true);
			}
			foreach(GameObject player in player2Players)
			{
				player.GetComponent<MainCharacter3D>().SetLongLegs(true);
			}
			scoreBoard.lblLegs.text = "Long Legs";
		}
		else
		{
			foreach(GameObject player in player1Players)
			{
				player.GetComponent<MainCharacter3D>().SetLongLegs(false);
			}
			foreach(GameObject player in player2Players)
			{
				player.GetComponent<MainCharacter3D>().SetLongLegs(false);
			}
			scoreBoard.lblLegs.text = "Regular Legs";
			
		}
		
	}
	// Method to set the game speed for the rules manager.
	public void SetupGameSpeed()
	{
		
		// Random game speed weighted with 30% chance
		if (Random.Range (0, 100) < 30) 
		{
			this.currentGameSpeed = (FightingRuleManager.GameSpeed)Random.Range (0, 4);
		}
		else 
		{
			this.currentGameSpeed = FightingRuleManager.GameSpeed.Normal;
		}
		
		// Check the random condition and set the relavent game speed
		if (this.currentGameSpeed == FightingRuleManager.GameSpeed.Normal)
		{
			UnityEngine.Time.timeScale = 1.25f;
			scoreBoard.lblSpeed.text = "Normal Speed";
		}
		else if (this.currentGameSpeed == FightingRuleManager.GameSpeed.Slow)
		{
			Time.timeScale = 0.75f;
			scoreBoard.lblSpeed.text = "Low Speed";
		}
		else if(this.currentGameSpeed == FightingRuleManager.GameSpeed.Fast)
		{
			Time.timeScale = 1.75f;
			scoreBoard.lblSpeed.text = "High Speed";
		}
		else
		{
			Time.timeScale = 2.25f;
			scoreBoard.lblSpeed.text = "Turbo Speed";
		}
		
	}
	// Method to set the gravity for the rules manager.
	public void SetupGravity()
	{
		
		// Random gravity weighted with 30% chance
		if (Random.Range (0, 100) < 30) 
		{
			this.currentGravity = (FightingRuleManager.Gravity)Random.Range (0, 3);
		}
		else 
		{
			this.currentGravity = FightingRuleManager.Gravity.Normal;
		}
		
		// Check the random condition and set the relavent gravity
		if (this.currentGravity == FightingRuleManager.Gravity.Normal)
		{
			UnityEngine.Physics.gravity = new Vector3 (0, -9.81f, 0);
			scoreBoard.lblGravity.text = "Normal Gravity";
		}
		else if (this.currentGravity == FightingRuleManager.Gravity.Low)
		{
			Physics.gravity = new Vector3 (0, -3.81f, 0);
			scoreBoard.lblGravity.text = "Low Gravity";
		}
		else if(this.currentGravity == FightingRuleManager.Gravity.High)
		{
			Physics.gravity = new Vector3 (0, -13.81f, 0);
			scoreBoard.lblGravity.text = "High Gravity";

			if(LongLegs)
			{
				foreach(GameObject player in player1Players)
				{
					player.GetComponent<MainCharacter3D>().springStrength = 30f;
				}
				foreach(GameObject player in player2Players)
				{
					player.GetComponent<MainCharacter3D>().springStrength = 30f;
				}
			}
			else
			{

				foreach(GameObject player in player1Players)
				{
					player.GetComponent<MainCharacter3D>().springStrength = 30f;
				}
				foreach(GameObject player in player2Players)
				{
					player.GetComponent<MainCharacter3D>().springStrength = 30f;
				}
			}
		}

	}

	// FixedUpdate counts down the match time
	void FixedUpdate () {
		if(currentState == GameState.Playing)
		{
			int timeLeft = matchTime - (int)Time.timeSinceLevelLoad;
			if(timeLeft > 0)
			{
				scoreBoard.lblTimeLeft.text = timeLeft.ToString()+" secs";
			}
			else
			{
				GameDraw();
			}
		}

	}

	void Update()
	{
		if(Random.Range(0,100)<5)
		{
			int fireworkCount = GameObject.FindGameObjectsWithTag("Firework").Length;
			if(currentState == GameState.GameOver && fireworkCount < 5)
			{
				GameObject fireworkObj = (GameObject)Instantiate(fireworkPrefab);
				fireworkObj.transform.position = new Vector3(Random.Range(-18,18),Random.Range(0,9),-10f);
			}
		}
		if(currentState == GameState.Scored)
		{
			// Timescale to slow down the game after a round has been won
			Time.timeScale = 0.5f;
		}
	}
	
	public void Reset()
	{
		// Activate the loading panel which informs users a transition is taking place
		interfaceController.loadingPanel.SetActive(true);
		Application.LoadLevel ("Tiny Fighters Main");
	}

	public void Rematch()
	{
		// Activate the loading panel which informs users a transition is taking place
		interfaceController.loadingPanel.SetActive(true);
		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;

		GameObject musicManagerObj = GameObject.FindGameObjectWithTag ("Music Manager");
		if (musicManagerObj) 
		{
			if(gameOptionsManager.musicOn)
			{
				musicManagerObj.GetComponent<MusicManager> ().PlayMainMusic ();
			}
		}
		Application.LoadLevel ("Tiny Fighters Main");
	}

	public void ViewReplay()
	{
		Everyplay.PlayLastRecording();
	}

	public void LoadTitleMenu()
	{
		// Activate the loading panel which informs users a transition is taking place
		interfaceController.loadingPanel.SetActive(true);

		// Reset all game default values
		// Reset the time scale to the default value, if not all other scenes will use the last Time.timeScale value
		Time.timeScale = 1.25f;
		// Reset all scores to 0
		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;
		// Destroy the game options manager to reset all game options defaults
		Destroy (gameOptionsManager.gameObject);

		// Find the music manager object and play the main music
		GameObject musicManagerObj = GameObject.FindGameObjectWithTag ("Music Manager");
		if (musicManagerObj) 
		{
			musicManagerObj.GetComponent<MusicManager> ().PlayMainMusic ();
		}
		Application.LoadLevel ("Tiny Fighters Title");
	}

	public void GameDraw()
	{
		Invoke("StopRecording", 1.5f);
		// Change state to draw state
		currentState = GameState.Draw;

		// Reset the ball kick off position randomly to a side of the pitch
		gameOptionsManager.ChooseRandomBallPossesion();
		
		// Set the goal banner colour to white
		interfaceController.goalBanner.GetComponent<UISprite>().color = Color.white;
		interfaceController.lblGoal.text = "Draw";
		// Activate the goal dialogue box
		interfaceController.goalPanel.SetActive(true);
	}

	public void StopRecording()
	{
		Everyplay.StopRecording();
	}

	public void PlayerScored(GameObject ball, int scorer)
	{
		Invoke("StopRecording", 1.5f);
		// Check to see if the current state is playing (Player's cannot be awarded multiple points)
		if(currentState == GameState.Playing)
		{
			// Change state to scored state
			currentState = GameState.Scored;
			Camera.main.gameObject.SendMessage("ChangeTarget", ball);
			// Check who won the round and update the scoreboard/score manager
			if(scorer == 1)
			{
				interfaceController.lblGoal.text = player1Name + " wins the round";
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				scoreManager.player1Score++;
			}
			else
			{
				interfaceController.lblGoal.text = player2Name + " wins the round";
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				scoreManager.player2Score++;
			}
			
			// Check to see if a team has reached the max score
			if(scoreManager.CheckWinConditions() == true)
			{
				// Change state to game over state
				currentState = GameState.GameOver;
				
				// Activate the game over dialogue box
				interfaceController.gameOverPanel.SetActive(true);
				// Find the music manager object and play the win music
				GameObject musicManagerObj = GameObject.FindGameObjectWithTag ("Music Manager");
				if (musicManagerObj) 
				{
					musicManagerObj.GetComponent<MusicManager> ().PlayWinMusic ();
				}
				if(scoreManager.player1Score > scoreManager.player2Score)
				{
					interfaceController.lblGameOver.text = player1Name + " wins!!!";
				}
				else
				{
					interfaceController.lblGameOver.text = player2Name + " wins!!!";
				}
				
			}
			else
			{
				
				// Get the goal panel gameobject
				GameObject goalPanelObj = interfaceController.goalPanel.gameObject;

				// Activate the goal dialogue box
				goalPanelObj.SetActive(true);
			}
			
			// Refresh the scoreboard
			RefreshScoreboard();
		}
	}

	public void PlayerDeath(int playerNumber, GameObject player)
	{
		if(playerNumber == 1)
		{
			player1Deaths += 1;
		}
		else
		{
			player2Deaths += 1;
		}

		if(player1Deaths == 4)
		{
			PlayerScored(player, 2);
		}
		else if(player2Deaths == 4)
		{
			PlayerScored(player, 1);
		}


	}

	public void RefreshScoreboard()
	{
		// Updates the score board scores with the score manager scores 
		scoreBoard.lblPlayer1Score.text = scoreManager.player1Score.ToString();
		scoreBoard.lblPlayer2Score.text = scoreManager.player2Score.ToString();
	}
}
