/*
 * Sets up and referees one match. Start copies choices from a persistent options object if one
 * exists, finds or creates the persistent score keeper, then applies ball, speed, gravity, weather
 * and team-size settings and writes each to the scoreboard. During play FixedUpdate runs the
 * countdown, while other scripts report goals and deaths back through PlayerScored and
 * PlayerDeath. currentState gates this: only a Playing round counts down or scores, and Scored or
 * GameOver drive slow motion and fireworks. The menu methods reload scenes, either keeping or
 * clearing the shared scores.
 */
using UnityEngine;

public class RuleManager : MonoBehaviour {


    /// <summary>
    /// Soccer spawns balls through SetupBall and Football calls SetupBallFootball; Fighting spawns
    /// nothing in Start.
    /// </summary>
    public enum GameType {Soccer,Football,Fighting};
    public GameType currentGameType;

	public GameObject ballPrefab;
    public int numberOfPlayers;

    /// <summary>
    /// Playing is the only state in which the clock runs and goals count; Scored also forces
    /// half-speed time in Update, and fireworks appear only in GameOver.
    /// </summary>
    public enum GameState { Intro, Playing, Scored, Draw, GameOver };
    public GameState currentState;


    public bool proMode;
    public bool endlessMode;

    public bool LongLegs;
    public bool SuperBounce;

    /// <summary>
    /// Each Ran value here and in the enums below is replaced by a random concrete value in its
    /// Setup method, so after Start these fields hold the value actually in use.
    /// </summary>
    public enum Gravity { Normal, Low, High, Ran };
    public Gravity currentGravity;

    public enum BallType { Football, Beachball, Rugby, Tennis, Ran };
    public BallType currentBallType;

    public enum Weather { Dry, Rain, Snow, Ran };
    public Weather currentWeather;

    public enum BallSpawnType { Single, Double, Multi, Constant, Ran};
    public BallSpawnType currentBallSpawnType;

    public enum GameSpeed {Normal, Fast, Turbo, Slow, Ran};
    public GameSpeed currentGameSpeed;

    /// <summary>
    /// 1 puts the ball on player 1's spawn points and any other value on player 2's; it is also
    /// handed to each spawned ball.
    /// </summary>
    public int currentPlayerPossesion;
    /// <summary>
    /// Caps balls only in SpawnAnotherBall, which stops creating balls once currentBalls reaches
    /// it.
    /// </summary>
    public int maxBalls;
    /// <summary>
    /// Counts balls made by Multi and Constant spawning; Single and Double leave it at zero.
    /// </summary>
    public int currentBalls;

    /// <summary>
    /// Round length in seconds, measured against scaled time since the scene loaded, so game speed
    /// changes how fast the clock runs in real time.
    /// </summary>
    public int matchTime;


    /// <summary>
    /// Ball spawn points per side; Double needs at least two, and Constant cycles through all of
    /// them.
    /// </summary>
    public GameObject[] player1SpawnPoints;
    public GameObject[] player2SpawnPoints;

    /// <summary>
    /// Both arrays need at least five entries because SetupTeamSize indexes up to 4; entries are
    /// expected to carry MainCharacter3D and ScreenWrapScript.
    /// </summary>
    public GameObject[] player1Players;
    public GameObject[] player2Players;

    public GameObject[] player1Buttons;
    public GameObject[] player2Buttons;

    public string player1Name;
    public string player2Name;


    /// <summary>
    /// The possessing side's spawn points, chosen in SetupBall and reused by SpawnAnotherBall.
    /// </summary>
    private GameObject[] tempSpawnPoints;
    public GameObject[] ballPrefabs;

    public Scoreboard scoreBoard;
    public WeatherManager weatherManager;
    public ScoreManager scoreManager;

    public GameObject scoreManagerPrefab;
    public GameObject fireworkPrefab;

    public UserInterfaceController interfaceController;

    public string conditionString;

    /// <summary>
    /// Index into tempSpawnPoints for trickle spawning; starts at 0 and wraps around.
    /// </summary>
    private int ContinuousSpawnId;

    public TeamManagerScript teamManager;

    public GameOptionsManager gameOptionsManager;

    /// <summary>
    /// Per-side death counts; reaching exactly 4 gives the other side a goal in PlayerDeath.
    /// </summary>
    public int player1Deaths;
    public int player2Deaths;

    public int teamSize;
    
	// Use this for initialization
	void Start () {
        // Recording starts at scene load and is stopped 1.5 seconds after a goal or draw, so the
        // replay holds the round just played.
        Everyplay.StartRecording();
        Application.targetFrameRate = 60;

        GameObject gameOptions = GameObject.FindGameObjectWithTag("Game Options Manager");
        
        // Without an options object the Inspector values of these fields are used as they stand.
        if(gameOptions)
        {
            gameOptionsManager = gameOptions.GetComponent<GameOptionsManager>();

            numberOfPlayers = gameOptionsManager.numberOfPlayers;
            currentPlayerPossesion = gameOptionsManager.ballSpawnSide;
            proMode = gameOptionsManager.isProMode;
            currentBallSpawnType = gameOptionsManager.currentSpawnType;
            currentBallType = gameOptionsManager.currentBallType;
            currentGravity = gameOptionsManager.currentGravity;
            currentGameSpeed = gameOptionsManager.currentGameSpeed;
            currentWeather = gameOptionsManager.currentWeather;
            teamSize = gameOptionsManager.teamSize;
        }

        interfaceController.ProMode = proMode;
        interfaceController.SetupHUD();

        currentState = GameState.Playing;

        // ScoreManager keeps itself across scene loads, so after a reload the existing one is
        // found with its running score; a new one is made only when none exists yet.
        GameObject existingScoreManager = GameObject.FindGameObjectWithTag("Score Manager");

        if(existingScoreManager == null)
        {
            existingScoreManager = (GameObject)Instantiate(scoreManagerPrefab);
        }

        scoreManager = existingScoreManager.GetComponent<ScoreManager>();

        RefreshScoreboard();
        
        // Single-player mode hides player 2's on-screen buttons and hands that whole team to the
        // CPU.
        if(numberOfPlayers == 1)
        {
            player2Name = "CPU";

            foreach(GameObject go in GameObject.FindGameObjectsWithTag("Player 2 Buttons"))
            {
                go.SetActive(false);
            }

            foreach(GameObject go in player2Players)
            {
                go.GetComponent<MainCharacterScript>().isCPU = true;
            }
        }
        else
            player2Name = "Player 2";

        player1Name = "Player 1";

        if(currentGameType == GameType.Soccer)
            SetupBall();
        else if(currentGameType == GameType.Football)
            SetupBallFootball();

        // These must run before conditionString is built below, since it reads the speed and
        // gravity labels they set.
        SetupGameSpeed();
        SetupGravity();
        SetupWeather();

        SetupTeamSize();

        conditionString = scoreBoard.lblLegs.text + " - " + scoreBoard.lblGravity.text + " - " + scoreBoard.lblSpeed.text;
        interfaceController.lblConditions.text = conditionString;

        int p1s = scoreManager.player1Score;
        int p2s = scoreManager.player2Score;

        // Branch order matters: 0–0 and level scores are caught first, then a shutout of 3 or
        // more, then a plain lead; e.g. 3–0 gives thrashing, 2–0 gives in the lead, 2–2 gives
        // even.
        if(p1s == 0 && p2s == 0)
            interfaceController.lblStartTitle.text = "First to 5 wins!";
        else if(p1s == p2s)
            interfaceController.lblStartTitle.text = "Both teams are even!";
        else if(p1s == 0 && p2s > 2)
            interfaceController.lblStartTitle.text = player2Name + " is thrashing " + player1Name + "!";
        else if(p2s == 0 && p1s > 2)
            interfaceController.lblStartTitle.text = player1Name + " is thrashing " + player2Name + "!";
        else if(p1s > p2s)
            interfaceController.lblStartTitle.text = player1Name + " is in the lead!";
        else if(p2s > p1s)
            interfaceController.lblStartTitle.text = player2Name + " is in the lead!";

        scoreBoard.lblPlayer1.text      = player1Name;
        scoreBoard.lblPlayer2.text      = player2Name;
	}
    /// <summary>
    /// Hides players, and in pro mode their buttons, from the end of each array downward; the
    /// checks fall through, so teamSize 3 hides indices 4 and 3 and keeps 0 to 2, teamSize 1 keeps
    /// only index 0, and 5 or more hides nothing. Index 0 is never hidden, even for values below 1.
    /// </summary>
    public void SetupTeamSize()
    {
        if(teamSize < 5)
        {
            player1Players[4].SetActive(false);
            player2Players[4].SetActive(false);

            if(proMode)
            {
                player1Buttons[4].SetActive(false);
                player2Buttons[4].SetActive(false);
            }
        }
        if(teamSize < 4)
        {
            player1Players[3].SetActive(false);
            player2Players[3].SetActive(false);

            if(proMode)
            {
                player1Buttons[3].SetActive(false);
                player2Buttons[3].SetActive(false);
            }
        }
        if(teamSize < 3)
        {
            player1Players[2].SetActive(false);
            player2Players[2].SetActive(false);

            if(proMode)
            {
                player1Buttons[2].SetActive(false);
                player2Buttons[2].SetActive(false);
            }
        }
        if(teamSize < 2)
        {
            player1Players[1].SetActive(false);
            player2Players[1].SetActive(false);

            if(proMode)
            {
                player1Buttons[1].SetActive(false);
                player2Buttons[1].SetActive(false);
            }
        }

    }
    public void SetupWeather()
    {
        // The integer Random.Range excludes its upper bound, so Ran becomes Dry, Rain or Snow and
        // never Ran again.
        if(currentWeather == Weather.Ran)
            currentWeather = (Weather)Random.Range(0,3);

        if(currentWeather == Weather.Rain)
        {
            weatherManager.SetRaining();
            scoreBoard.lblWeather.text = "Raining";
        }

        else if(currentWeather == Weather.Snow)
        {
            weatherManager.SetSnowing();
            scoreBoard.lblWeather.text = "Snowing";
        }
        else if (currentWeather == Weather.Dry)
        {
            weatherManager.SetDry();
            scoreBoard.lblWeather.text = "Dry";
        }
        
    }

    /// <summary>
    /// Gives a 30% chance of long legs: Random.Range(0,100) yields 0 to 99, and 30 of those values
    /// are below 30. Both teams always get the same setting, and the outcome is shown in lblLegs.
    /// </summary>
    public void SetupLegMode()
    {
        if(Random.Range(0,100) < 30)
        {
            LongLegs = true;
        }
        else
        {
            LongLegs = false;
        }

        if(LongLegs)
        {
            foreach(GameObject go in player1Players)
                go.GetComponent<MainCharacter3D>().SetLongLegs(true);

            foreach(GameObject go in player2Players)
                go.GetComponent<MainCharacter3D>().SetLongLegs(true);

            scoreBoard.lblLegs.text = "Long Legs";
        }
        else
        {
            foreach (GameObject go in player1Players)
                go.GetComponent<MainCharacter3D>().SetLongLegs(false);

            foreach (GameObject go in player2Players)
                go.GetComponent<MainCharacter3D>().SetLongLegs(false);

            scoreBoard.lblLegs.text = "Regular Legs";
        } 
    }

    public void SetupBallFootball()
    {
    }

    /// <summary>
    /// Picks the ball prefab, takes the possessing side's spawn points and spawns balls by spawn
    /// mode; each BallScript gets its owner, spawn point and this manager before Respawn is called.
    /// </summary>
    public void SetupBall()
    {      
        currentBalls = 0;

        // Ran picks any prefab; otherwise the enum value indexes the array, so ballPrefabs must
        // follow BallType's order of Football, Beachball, Rugby, Tennis.
        if(currentBallType == BallType.Ran)
            ballPrefab = ballPrefabs[Random.Range(0,ballPrefabs.Length)];
        else
            ballPrefab = ballPrefabs[(int)currentBallType];

        scoreBoard.lblBallType.text = ballPrefab.gameObject.name;

        if(currentPlayerPossesion == 1)
            tempSpawnPoints = player1SpawnPoints;
        else
            tempSpawnPoints = player2SpawnPoints;

        // Random.Range(0,4) yields Single, Double, Multi or Constant.
        if(currentBallSpawnType == BallSpawnType.Ran)
            currentBallSpawnType = (BallSpawnType)Random.Range(0,4);

        if(currentBallSpawnType == BallSpawnType.Single)
        {
            scoreBoard.lblBallQuantity.text = "Single Spawn";

            GameObject go = (GameObject)Instantiate(ballPrefab);
            BallScript bs = go.GetComponent<BallScript>();

            bs.currentPlayer= currentPlayerPossesion;
            bs.spawnPoint = tempSpawnPoints[0];
            bs.ruleManager = this;

            bs.Respawn();

        }
        else if(currentBallSpawnType == BallSpawnType.Double)
        {
            scoreBoard.lblBallQuantity.text = "Double Spawn";

            // Uses spawn points 0 and 1.
            for(int i = 0; i < 2; i++)
            {
                GameObject go = (GameObject)Instantiate(ballPrefab);
                BallScript bs = go.GetComponent<BallScript>();

                bs.currentPlayer = currentPlayerPossesion;
                bs.spawnPoint = tempSpawnPoints[i];
                bs.ruleManager = this;

                bs.Respawn();
            }
        }
        else if (currentBallSpawnType == BallSpawnType.Multi)
        {
            // One ball per spawn point of the possessing side.
            foreach (GameObject sp in tempSpawnPoints)
            {
                scoreBoard.lblBallQuantity.text = "Multi Spawn";

                GameObject go = (GameObject)Instantiate(ballPrefab);
                BallScript bs = go.GetComponent<BallScript>();

                bs.currentPlayer = currentPlayerPossesion;
                bs.spawnPoint = sp;
                bs.ruleManager = this;

                bs.Respawn();

                currentBalls += 1;
            }
        }
        else if(currentBallSpawnType == BallSpawnType.Constant)
        {
            scoreBoard.lblBallQuantity.text = "Trickle Spawn";

            GameObject go = (GameObject)Instantiate(ballPrefab);
            BallScript bs = go.GetComponent<BallScript>();

            bs.currentPlayer = currentPlayerPossesion;
            // ContinuousSpawnId is still 0 here unless an earlier call advanced it.
            bs.spawnPoint = tempSpawnPoints[ContinuousSpawnId];
            bs.ruleManager = this;

            bs.Respawn();

            currentBalls += 1;

            // Then one more ball every 1.5 seconds of scaled time, so faster game speeds trickle
            // balls in sooner in real time.
            InvokeRepeating("SpawnAnotherBall",1.5f,1.5f);                
        }

    }

    /// <summary>
    /// Advances the index before spawning, so the first extra ball comes from point 1; with three
    /// points the order is 1, 2, 0, 1. A Ran ball type is re-rolled on each call, and the label is
    /// updated even when the cap stops a spawn.
    /// </summary>
    void SpawnAnotherBall()
    {
        ContinuousSpawnId = (ContinuousSpawnId + 1) % tempSpawnPoints.Length;

        if(currentBallType == BallType.Ran)
            ballPrefab = ballPrefabs[Random.Range(0,ballPrefabs.Length)];
        else
            ballPrefab = ballPrefabs[(int)currentBallType];

        if(currentBalls < maxBalls)
        {
            GameObject go = (GameObject)Instantiate(ballPrefab);
            BallScript bs = go.GetComponent<BallScript>();
            
            bs.currentPlayer = currentPlayerPossesion;
            bs.spawnPoint = tempSpawnPoints[ContinuousSpawnId];
            bs.ruleManager = this;
            
            bs.Respawn();
            
            currentBalls += 1;
        }
        scoreBoard.lblBallType.text = ballPrefab.gameObject.name;

    }

    public void SetupGameSpeed()
    {
        // Ran becomes Normal, Fast, Turbo or Slow.
        if(currentGameSpeed == GameSpeed.Ran)
            currentGameSpeed = (GameSpeed)Random.Range(0,4);

        if(currentGameSpeed == GameSpeed.Normal)
        {
            // Normal already runs at 1.25x; e.g. Turbo at 2.25 is 1.8 times faster than Normal,
            // and Slow at 0.75 is 0.6 times as fast.
            Time.timeScale = 1.25f;
            scoreBoard.lblSpeed.text = "Normal Speed";
        }
        else if(currentGameSpeed == GameSpeed.Slow)
        {
            Time.timeScale = 0.75f;
            scoreBoard.lblSpeed.text = "Low Speed";
        }
        else if (currentGameSpeed == GameSpeed.Fast)
        {
            Time.timeScale = 1.75f;
            scoreBoard.lblSpeed.text = "High Speed";
        }
        else if (currentGameSpeed == GameSpeed.Turbo)
        {
            Time.timeScale = 2.25f;
            scoreBoard.lblSpeed.text = "Turbo Speed";
        }
    }

    public void SetupGravity()
    {
        // Ran becomes Normal, Low or High.
        if(currentGravity == Gravity.Ran)
            currentGravity = (Gravity)Random.Range(0,3);

        if(currentGravity == Gravity.Normal)    
        {
            Physics.gravity = new Vector3(0,-9.81f,0);
            scoreBoard.lblGravity.text = "Normal Gravity";
        }
            
        else if(currentGravity == Gravity.Low)
        {
            Physics.gravity = new Vector3(0,-3.81f,0);
            scoreBoard.lblGravity.text = "Low Gravity";
        }
            
        else if(currentGravity == Gravity.High)
        {
            Physics.gravity = new Vector3(0,-13.81f,0);
            scoreBoard.lblGravity.text = "High Gravity";
        }
            
    }

	
	/// <summary>
	/// Counts down in whole seconds of scaled time; e.g. matchTime 120 after 45.7 seconds leaves
	/// 75, shown as 01:15. At zero it calls GameDraw, whose state change stops further ticks.
	/// </summary>
	void FixedUpdate () {
        
        if(currentState == GameState.Playing)
        {
            int timeLeft = matchTime-(int)Time.timeSinceLevelLoad;

            if(timeLeft > 0)
                scoreBoard.lblTimeLeft.text = (timeLeft / 60).ToString("00") + ":" + (timeLeft % 60).ToString("00");
            else
                GameDraw();
        }
        
	}
	// Update is called once per frame
	void Update () {
        // About a 5% chance per frame, so firework frequency follows the frame rate; at most 5
        // fireworks exist at once, and only after the match is over.
        if(Random.Range(0,100) < 5)
        {
            int fireworkCount = GameObject.FindGameObjectsWithTag("Firework").Length;

            if(currentState == GameState.GameOver && fireworkCount < 5)
            {
                GameObject go = (GameObject)Instantiate(fireworkPrefab);
                // Integer ranges give x from -18 to 17 and y from 0 to 8.
                go.transform.position = new Vector3(Random.Range(-18,18),Random.Range(0,9),-10);
            }
        }

        // Reapplied every frame so slow motion holds while in Scored, overriding the chosen game
        // speed.
        if(currentState == GameState.Scored)
        {
            Time.timeScale = 0.5f;
        }
      
	}

    /// <summary>
    /// Reloads the match scene with the scores untouched, since ScoreManager survives the load.
    /// </summary>
    public void Reset()
    {
        interfaceController.loadingPanel.SetActive(true);
        Application.LoadLevel("Pocket Soccer Main");
    }

    /// <summary>
    /// Zeroes the shared scores before reloading, so the next Start shows the first-to-5 title;
    /// music restarts only if enabled in the options.
    /// </summary>
    public void Rematch()
    {
        interfaceController.loadingPanel.SetActive(true);
        scoreManager.player1Score = 0;
        scoreManager.player2Score = 0;
        // Reset Music
        GameObject musicManager = GameObject.FindGameObjectWithTag("Music Manager"); 
        if(musicManager)
        {
            if(gameOptionsManager.musicOn)
            {
                musicManager.GetComponent<MusicManager>().PlayMainMusic();        
            }
        }
        Application.LoadLevel("Pocket Soccer Main"); 
    }

    public void ViewReplay()
    {
        Everyplay.PlayLastRecording();
    }

    /// <summary>
    /// Restores the Normal time scale, clears the scores and destroys the options object before
    /// loading the title scene; main music plays whatever the music option says.
    /// </summary>
    public void LoadTitleMenu()
    {
        interfaceController.loadingPanel.SetActive(true);
        Time.timeScale = 1.25f;
        scoreManager.player1Score = 0;
        scoreManager.player2Score = 0;
        Destroy(gameOptionsManager.gameObject);
        GameObject musicManager = GameObject.FindGameObjectWithTag("Music Manager");
        if (musicManager)
        {
            musicManager.GetComponent<MusicManager>().PlayMainMusic();
        }
        Application.LoadLevel("Pocket Soccer Title"); 
    }

    /// <summary>
    /// Ends the round as a draw: no score changes, and the next round's kick-off side is chosen at
    /// random.
    /// </summary>
    public void GameDraw()
    {
        Invoke("StopRecording", 1.5f);

        currentState = GameState.Draw;
        gameOptionsManager.ChooseRandomBallPossesion();

        interfaceController.goalBanner.GetComponent<UISprite>().color = Color.white;
        interfaceController.lblGoal.text = "Draw"; 
        interfaceController.goalPanel.SetActive(true);
    }

    public void StopRecording()
    {
        Everyplay.StopRecording();
    }

    /// <summary>
    /// Handles a goal by scorer number: 1 credits player 1 and any other value credits player 2.
    /// The state check lets only the first goal of a round count, even with several balls, though
    /// screen wrap is switched off on every call. The conceding side gets the next kick-off, e.g.
    /// scorer 1 sets ballSpawnSide to 2.
    /// </summary>
    public void PlayerScored(GameObject ball, int scorer)
    {
        Invoke("StopRecording", 1.5f);

        TurnOffScreenWrap();
        if(currentState == GameState.Playing)
        {
            currentState = GameState.Scored;
            Camera.main.gameObject.SendMessage("ChangeTarget", ball);

            if(scorer == 1)
            {
                gameOptionsManager.ballSpawnSide = 2;
                interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
                interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
                scoreManager.player1Score += 1;
            }
            else
            {
                gameOptionsManager.ballSpawnSide = 1;
                interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
                interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
                scoreManager.player2Score += 1;
            }
            // A side reaching exactly 5 ends the match; otherwise the goal panel is shown for the
            // next round.
            if(scoreManager.CheckWinConditions())
            {
                currentState = GameState.GameOver;
                interfaceController.gameOverPanel.SetActive(true);
                GameObject musicManager = GameObject.FindGameObjectWithTag("Music Manager"); 
                if(musicManager)
                {
                    musicManager.GetComponent<MusicManager>().PlayWinMusic();
                }

                // Decided by comparing the scores rather than by who scored last.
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
                interfaceController.goalPanel.SetActive(true);
            }

    
            // RefreshScoreboard runs only for a counted goal, so the labels match ScoreManager.
            GetComponent<AudioSource>().Play();
            RefreshScoreboard();
        }
    }

    /// <summary>
    /// Every player and every object tagged Football must carry a ScreenWrapScript.
    /// </summary>
    public void TurnOffScreenWrap()
    {
        foreach(GameObject go in player1Players)
        {
            go.GetComponent<ScreenWrapScript>().enabled = false;
        }
        foreach(GameObject go in player2Players)
        {
            go.GetComponent<ScreenWrapScript>().enabled = false;
        }

        foreach(GameObject go in GameObject.FindGameObjectsWithTag("Football"))
        {
            go.GetComponent<ScreenWrapScript>().enabled = false;
        }

        
    }

    /// <summary>
    /// Counts deaths per side; the first side to reach exactly 4 gives the opponent a goal, with
    /// the dying player passed on as the camera target. Player 1's count is checked first.
    /// </summary>
    public void PlayerDeath(int playerNumber, GameObject player)
    {
        if(playerNumber == 1)
            player1Deaths += 1;
        else
            player2Deaths += 1;

        if(player1Deaths == 4)
        {
            PlayerScored(player,2);
        }else if(player2Deaths == 4)
            PlayerScored(player,1);
    }

    /// <summary>
    /// Copies the persistent scores into the labels; called at Start and after each counted goal.
    /// </summary>
    public void RefreshScoreboard()
    {
        scoreBoard.lblPlayer1Score.text = scoreManager.player1Score.ToString();
        scoreBoard.lblPlayer2Score.text = scoreManager.player2Score.ToString();
    }
}
