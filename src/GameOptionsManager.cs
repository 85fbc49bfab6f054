/*
 * Holds the menu's match options, loads them from PlayerPrefs in Start and keeps itself alive
 * across scene loads so the game scene can read them; FightingRuleManager looks it up by tag and
 * reads numberOfPlayers and isProMode. Start also makes sure a music manager and an ad manager
 * exist, creating and persisting them from prefabs when none is tagged in the scene, then applies
 * the stored music and pro mode settings and fills every option label. Each Change method advances
 * one option from the label text it is given, rewrites that label and saves the choice at once.
 */
using UnityEngine;

public class GameOptionsManager : MonoBehaviour {

	/// <summary>
	/// Selects which scene BeginGame loads and is passed to the ad manager in Start.
	/// </summary>
	public enum GameType {
		Soccer,
		Fighting,
		Football,
		Jetmania
	}
	/// <summary>
	/// Set to 1 or 2 by Start1Player and Start2Player; FightingRuleManager.Start reads it and, for
	/// 1, names the second side CPU and marks its fighters as CPU-controlled.
	/// </summary>
	public int numberOfPlayers;
	/// <summary>
	/// Either 1 or 2 after ChooseRandomBallPossesion; BeginGame picks it for soccer and
	/// FightingRuleManager.GameDraw picks it again after a draw.
	/// </summary>
	public int ballSpawnSide;
	
	/// <summary>
	/// Assigned only in ToggleProMode; FightingRuleManager.Start copies it into the HUD setup.
	/// </summary>
	public bool isProMode;
	/// <summary>
	/// FightingRuleManager.Rematch checks this before restarting the main music.
	/// </summary>
	public bool musicOn;

	public GameObject musicManagerPrefab;
	/// <summary>
	/// Either the tagged object found in the scene or a new instance of musicManagerPrefab;
	/// ToggleMusic needs it assigned.
	/// </summary>
	public GameObject musicManager;

	public UIToggle musicToggle;
	public UIToggle proModeToggle;

	public GameObject loadingScreen;

	/// <summary>
	/// Found by the Ad Manager tag or created from adManagerPrefab in Start, then kept across scene
	/// loads like the music manager.
	/// </summary>
	public GameObject adManager;
	public MyAdManager adManagerScript;
	public GameObject adManagerPrefab;
	
	public GameType currentGameType;
	

	/// <summary>
	/// Ranges over 1 to 5 through ChangeTeamSize.
	/// </summary>
	public int teamSize;
	
	/// <summary>
	/// Each is loaded from PlayerPrefs in Start and written back by its Change method, so a choice
	/// survives a restart.
	/// </summary>
	public RuleManager.BallType currentBallType;
	public RuleManager.Gravity currentGravity;
	public RuleManager.GameSpeed currentGameSpeed;
	public RuleManager.Weather currentWeather;
	public RuleManager.BallSpawnType currentSpawnType;
	
	public UILabel lblBallType;
	public UILabel lblGravity;
	public UILabel lblGameSpeed;
	public UILabel lblWeather;
	public UILabel lblSpawnType;
	public UILabel lblTeamSize;

	// Use this for initialization
	void Start () 
	{
		// When the stored marker is not 4, default values are saved for every option and the
		// marker is set to 4, so this block does not run on later loads.
		if(PlayerPrefs.GetInt("First Load") != 4)
		{
			PlayerPrefs.SetInt("Ball Type", 4);
			PlayerPrefs.SetInt("Gravity", 3);
			PlayerPrefs.SetInt("Game Speed", 4);
			PlayerPrefs.SetInt("Weather", 3);
			PlayerPrefs.SetInt("Spawn Type", 4);
			PlayerPrefs.SetInt("Team Size", 3);
			PlayerPrefs.SetInt("First Load", 4);
		}
		
		// Stored ints are cast straight to the enums; a value that matches no member is kept, and
		// its Update label method then leaves the label as it was.
		this.currentBallType = (RuleManager.BallType)PlayerPrefs.GetInt("Ball Type");
		this.currentGravity = (RuleManager.Gravity)PlayerPrefs.GetInt("Gravity");
		this.currentGameSpeed = (RuleManager.GameSpeed)PlayerPrefs.GetInt("Game Speed");
		this.currentWeather = (RuleManager.Weather)PlayerPrefs.GetInt("Weather");
		this.currentSpawnType = (RuleManager.BallSpawnType)PlayerPrefs.GetInt("Spawn Type");
		this.teamSize = PlayerPrefs.GetInt("Team Size");


		// Temporary text from the enum name; UpdateBallTypeLabels below replaces it with the
		// display wording, such as Football shown as Soccer.
		lblBallType.text = this.currentBallType.ToString();

		// Ensures that the options manager persists across scenes
		DontDestroyOnLoad (this.gameObject);
		
		// Find the music manager object in the scene
		this.musicManager = GameObject.FindGameObjectWithTag ("Music Manager");
		
		// Check to see if the music manager exists
		if (this.musicManager == null) 
		{
			// If the music manager is not found then instantiate it
			this.musicManager = (GameObject)Instantiate (musicManagerPrefab);
			// Make the music manager persist across scenes
			DontDestroyOnLoad (this.musicManager);
		}
		
		
				  
		
		// Find the ad manager object in the scene
		this.adManager = GameObject.FindGameObjectWithTag ("Ad Manager");
		
		// Check to see if the ad manager exists
		if (this.adManager == null) 
		{
			// If the ad manager is not found then instantiate it
			this.adManager = (GameObject)Instantiate (adManagerPrefab);
			
			// Make the ad manager persist across scenes
			DontDestroyOnLoad (this.adManager);
		}
		// Hands the ad manager the current game type, which needs adManager set by the lookup or
		// instantiation above.
		adManagerScript = adManager.GetComponent<MyAdManager>();
		adManagerScript.currentGameType = this.currentGameType;

		// Get the player prefs of Music On
		if (PlayerPrefs.GetInt("Music On") == 0)
		{
			// A stored 0 means music on, and GetInt returns 0 for a missing key, so music starts
			// on by default; ToggleMusic rewrites the same key and plays or pauses the main music.
			ToggleMusic(true);
			musicToggle.value = true;
		}
		else
		{
			ToggleMusic(false);
			musicToggle.value = false;
		}

		// Get the player prefs of Pro Mode On
		if (PlayerPrefs.GetInt("Pro Mode On") == 0)
		{
			// Same inverted scheme as music: 0 or a missing key shows pro mode as on. Only the
			// toggle is set here; isProMode changes in ToggleProMode.
			proModeToggle.value = true;
		}
		else
		{
			proModeToggle.value = false;
		}

		// Runs after every field is loaded so each label shows the stored choice.
		UpdateBallTypeLabels();
		UpdateGravityLabels();
		UpdateSizeLabels();
		UpdateSpawnLabels();
		UpdateSpeedLabels();
		UpdateWeatherLabels();;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Start1Player () 
	{
		// Set number of players to 1
		this.numberOfPlayers = 1;
		// Start the game
		BeginGame ();
	}
	
	public void Start2Player () 
	{
		// Set number of players to 2
		this.numberOfPlayers = 2;
		// Start the game
		BeginGame ();
	}

	public void BeginGame()
	{
		// Activate loading screen and begin game
		loadingScreen.SetActive (true);
		// Soccer chooses a ball side before loading; Fighting loads directly; the other game types
		// load no scene in this method.
		if (this.currentGameType == GameType.Soccer) 
		{
			// Choose random side for the ball spawn
			ChooseRandomBallPossesion ();
			// Load the game scene
			Application.LoadLevel ("Pocket Soccer Main");
		}
		else if (this.currentGameType == GameType.Fighting) 
		{
			Application.LoadLevel ("Tiny Fighters Main");
		}
	}

	/// <summary>
	/// The integer overload of Random.Range excludes its upper bound, so 3 never comes up.
	/// </summary>
	public void ChooseRandomBallPossesion()
	{
		// Random number between 1 and 2 that states the starting side for the ball in the dropper is at the start of the level.
		this.ballSpawnSide = Random.Range (1, 3);
	}
	
	/// <summary>
	/// Saves 0 for on and 1 for off, and Start reads the key back the same way.
	/// </summary>
	public void ToggleMusic (bool state)
	{
		this.musicOn = state;
		
		// Check to see if music is toggled on in the settings panel
		if (this.musicOn) 
		{
			// Set the player preference for mute to false
			PlayerPrefs.SetInt("Music On", 0);
			// Reaches the MusicManager through musicManager, so this must run after Start has
			// assigned it.
			this.musicManager.GetComponent<MusicManager>().mainMusic.Play();
		} 
		// Music is toggled off
		else 
		{
			// Set the player preference for mute to true
			PlayerPrefs.SetInt("Music On", 1);
			this.musicManager.GetComponent<MusicManager>().mainMusic.Pause();
		}
	}

	public void ToggleProMode (bool state)
	{
		this.isProMode = state;
		
		// Check to see if pro mode is toggled on in the settings panel
		if (this.isProMode) 
		{
			// Store pro mode as on
			PlayerPrefs.SetInt("Pro Mode On", 0);
		} 
		// Pro mode is toggled off
		else 
		{
			// Store pro mode as off
			PlayerPrefs.SetInt("Pro Mode On", 1);
		}
	}


	
	/// <summary>
	/// Advances by the label's current text: Random, Soccer, USA Football, Beachball, Tennis Ball,
	/// then Random again. Text that matches none of these changes nothing, but the current value is
	/// still saved.
	/// </summary>
	public void ChangeBallType(UILabel sender)
	{
		if(sender.text.Equals("Random"))
		{
			sender.text = "Soccer";
			this.currentBallType = RuleManager.BallType.Football;
		}
		else if(sender.text.Equals("Soccer"))
		{
			sender.text = "USA Football";
			this.currentBallType = RuleManager.BallType.Rugby;
		}
		else if(sender.text.Equals("USA Football"))
		{
			sender.text = "Beachball";
			this.currentBallType = RuleManager.BallType.Beachball;
			
		}
		else if(sender.text.Equals("Beachball"))
		{
			sender.text = "Tennis Ball";
			this.currentBallType = RuleManager.BallType.Tennis;
		}
		else if(sender.text.Equals("Tennis Ball"))
		{
			sender.text = "Random";
			this.currentBallType = RuleManager.BallType.Ran;
		}
		PlayerPrefs.SetInt("Ball Type", (int)currentBallType);
	}
	
	/// <summary>
	/// Maps the enum back to the same strings ChangeBallType compares against, so the next change
	/// continues the cycle from the shown value.
	/// </summary>
	public void UpdateBallTypeLabels()
	{
		

		
		if(currentBallType == RuleManager.BallType.Ran)
		{
			lblBallType.text = "Random";
			
		}
		else if(currentBallType == RuleManager.BallType.Football)
		{
			lblBallType.text = "Soccer";
			
		}
		else if(currentBallType == RuleManager.BallType.Rugby)
		{
			lblBallType.text = "USA Football";
			
		}
		else if(currentBallType == RuleManager.BallType.Beachball)
		{
			lblBallType.text = "Beachball";
			
		}
		else if(currentBallType == RuleManager.BallType.Tennis)
		{
			lblBallType.text = "Tennis Ball";
			
		}
	}
	
	
	
	
	/// <summary>
	/// Cycles Random, Low, Normal, High, then Random; unmatched text leaves the value as it was
	/// before saving.
	/// </summary>
	public void ChangeGravity(UILabel sender)
	{
		if(sender.text.Equals("Random"))
		{
			sender.text = "Low";
			this.currentGravity = RuleManager.Gravity.Low;
		}
		else if(sender.text.Equals("Low"))
		{
			sender.text = "Normal";
			this.currentGravity = RuleManager.Gravity.Normal;
		}
		else if(sender.text.Equals("Normal"))
		{
			sender.text = "High";
			this.currentGravity = RuleManager.Gravity.High;
			
		}
		else if(sender.text.Equals("High"))
		{
			sender.text = "Random";
			this.currentGravity = RuleManager.Gravity.Ran;
		}
		PlayerPrefs.SetInt("Gravity", (int)currentGravity);
	}
	
	public void UpdateGravityLabels()
	{

		
		if(currentGravity == RuleManager.Gravity.Ran)
		{
			lblGravity.text = "Random";
			
		}
		else if(currentGravity == RuleManager.Gravity.Low)
		{
			lblGravity.text = "Low";
			
		}
		else if(currentGravity == RuleManager.Gravity.Normal)
		{
			lblGravity.text = "Normal";
			
		}
		else if(currentGravity == RuleManager.Gravity.High)
		{
			lblGravity.text = "High";
			
		}	
	}
	
	
	
	
	
	/// <summary>
	/// Cycles Random, Slow, Normal, Fast, Turbo, then Random; for example, from Normal one call
	/// sets Fast and saves its enum value under Game Speed.
	/// </summary>
	public void ChangeGameSpeed(UILabel sender)
	{
		if(sender.text.Equals("Random"))
		{
			sender.text = "Slow";
			this.currentGameSpeed = RuleManager.GameSpeed.Slow;
		}
		else if(sender.text.Equals("Slow"))
		{
			sender.text = "Normal";
			this.currentGameSpeed = RuleManager.GameSpeed.Normal;
		}
		else if(sender.text.Equals("Normal"))
		{
			sender.text = "Fast";
			this.currentGameSpeed = RuleManager.GameSpeed.Fast;
			
		}
		else if(sender.text.Equals("Fast"))
		{
			sender.text = "Turbo";
			this.currentGameSpeed = RuleManager.GameSpeed.Turbo;
			
		}
		else if(sender.text.Equals("Turbo"))
		{
			sender.text = "Random";
			this.currentGameSpeed = RuleManager.GameSpeed.Ran;
		}
		PlayerPrefs.SetInt("Game Speed", (int)currentGameSpeed);
	}
	
	public void UpdateSpeedLabels()
	{
		

		
		if(currentGameSpeed == RuleManager.GameSpeed.Ran)
		{
			lblGameSpeed.text = "Random";
			
		}
		else if(currentGameSpeed == RuleManager.GameSpeed.Slow)
		{
			lblGameSpeed.text = "Slow";
			
		}
		else if(currentGameSpeed == RuleManager.GameSpeed.Normal)
		{
			lblGameSpeed.text = "Normal";
			
		}
		else if(currentGameSpeed == RuleManager.GameSpeed.Fast)
		{
			lblGameSpeed.text = "Fast";
			
		}
		else if(currentGameSpeed == RuleManager.GameSpeed.Turbo)
		{
			lblGameSpeed.text = "Turbo";
			
		}
	}
	
	/// <summary>
	/// The label shows Raining and Snowing while the members are Rain and Snow, so these strings
	/// must match those in UpdateWeatherLabels.
	/// </summary>
	public void ChangeWeather(UILabel sender)
	{
		if(sender.text.Equals("Random"))
		{
			sender.text = "Dry";
			this.currentWeather = RuleManager.Weather.Dry;
		}
		else if(sender.text.Equals("Dry"))
		{
			sender.text = "Raining";
			this.currentWeather = RuleManager.Weather.Rain;
		}
		else if(sender.text.Equals("Raining"))
		{
			sender.text = "Snowing";
			this.currentWeather = RuleManager.Weather.Snow;
			
		}
		else if(sender.text.Equals("Snowing"))
		{
			sender.text = "Random";
			this.currentWeather = RuleManager.Weather.Ran;
		}
		PlayerPrefs.SetInt("Weather", (int)currentWeather);
	}
	
	public void UpdateWeatherLabels()
	{
		

		
		if(currentWeather == RuleManager.Weather.Ran)
		{
			lblWeather.text = "Random";
			
		}
		else if(currentWeather == RuleManager.Weather.Dry)
		{
			lblWeather.text = "Dry";
			
		}
		else if(currentWeather == RuleManager.Weather.Rain)
		{
			lblWeather.text = "Raining";
			
		}
		else if(currentWeather == RuleManager.Weather.Snow)
		{
			lblWeather.text = "Snowing";
			
		}
		
	}
	
	/// <summary>
	/// Constant is shown as Trickle Spawn; the cycle runs Random, Single, Double, Multi, Trickle,
	/// then Random.
	/// </summary>
	public void ChangeSpawn(UILabel sender)
	{
		if(sender.text.Equals("Random"))
		{
			sender.text = "Single Spawn";
			this.currentSpawnType = RuleManager.BallSpawnType.Single;
		}
		else if(sender.text.Equals("Single Spawn"))
		{
			sender.text = "Double Spawn";
			this.currentSpawnType = RuleManager.BallSpawnType.Double;
		}
		else if(sender.text.Equals("Double Spawn"))
		{
			sender.text = "Multi Spawn";
			this.currentSpawnType = RuleManager.BallSpawnType.Multi;
		}
		else if(sender.text.Equals("Multi Spawn"))
		{
			sender.text = "Trickle Spawn";
			this.currentSpawnType = RuleManager.BallSpawnType.Constant;
		}
		else if(sender.text.Equals("Trickle Spawn"))
		{
			sender.text = "Random";
			this.currentSpawnType = RuleManager.BallSpawnType.Ran;
		}
		PlayerPrefs.SetInt("Spawn Type", (int)currentSpawnType);
		
	}
	
	public void UpdateSpawnLabels()
	{

		
		if(currentSpawnType == RuleManager.BallSpawnType.Ran)
		{
			lblSpawnType.text = "Random";
			
		}
		else if(currentSpawnType == RuleManager.BallSpawnType.Single)
		{
			lblSpawnType.text = "Single Spawn";
			
		}
		else if(currentSpawnType == RuleManager.BallSpawnType.Double)
		{
			lblSpawnType.text = "Double Spawn";
			
		}
		else if(currentSpawnType == RuleManager.BallSpawnType.Multi)
		{
			lblSpawnType.text = "Multi Spawn";
			
		}
		else if(currentSpawnType == RuleManager.BallSpawnType.Constant)
		{
			lblSpawnType.text = "Trickle Spawn";
			
		}
	}
	
	/// <summary>
	/// Steps the size from 1 to 5 and wraps to 1; for example, text 5 becomes 1 and 1 is saved.
	/// </summary>
	public void ChangeTeamSize(UILabel sender)
	{
		if(sender.text.Equals("1"))
		{
			sender.text = "2";
			this.teamSize = 2;
		}
		else if(sender.text.Equals("2"))
		{
			sender.text = "3";
			this.teamSize = 3;
		}
		else if(sender.text.Equals("3"))
		{
			sender.text = "4";
			this.teamSize = 4;
		}
		else if(sender.text.Equals("4"))
		{
			sender.text = "5";
			this.teamSize = 5;
		}
		else if(sender.text.Equals("5"))
		{
			sender.text = "1";
			this.teamSize = 1;
		}
		PlayerPrefs.SetInt("Team Size", teamSize);
	}
	
	/// <summary>
	/// Only sizes 1 to 5 update the label; any other stored size leaves it as it was.
	/// </summary>
	public void UpdateSizeLabels()
	{
		if(teamSize == 1)
		{
			lblTeamSize.text = "1";
			
		}
		else if(teamSize == 2)
		{
			lblTeamSize.text = "2";
			
		}
		else if(teamSize == 3)
		{
			lblTeamSize.text = "3";
			
		}
		else if(teamSize == 4)
		{
			lblTeamSize.text = "4";
			
		}
		else if(teamSize == 5)
		{
			lblTeamSize.text = "5";
			
		}
	}
}
