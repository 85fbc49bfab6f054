/*
 * Runs the match across scene reloads. Static fields such as the scores, modes, player counts and
 * lastToTouch survive Application.LoadLevel, while instance fields are rebuilt with the scene. On
 * each load Start picks the ball, starts either the demo or a match, places the ball at a team
 * spawn and tints the kits. A goal reaches GoalScored, which may end the match and show the final
 * menu. Menu buttons set the statics and call Reset to reload the scene with them.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Static, so the scores carry over when the scene reloads after each goal.
    /// </summary>
    public static int leftScore;
    public static int rightScore;

    public int scoreTarget;

    public UILabel leftLabel, rightLabel;

    /// <summary>
    /// A new instance has this false after every reload, so only one goal counts per load.
    /// </summary>
    private bool scored;

    public Color redTeamKitColor, blueTeamKitColor;

    public static int numberOfMen, numberOfPlayers;

    public static string jumpHeight;

    public GameObject bluePlayerPrefab, redPlayerPrefab, blueGoaliePrefab, redGoaliePrefab;
    public GameObject[] blueTeam, redTeam;
    public static string ballType, weather, bounciness, multiball;

    /// <summary>
    /// Starting true means the first load shows the intro with CPU players.
    /// </summary>
    public static bool gameUnderway, demoMode = true;

    public GameObject[] blueTeamButtons, redTeamButtons;
    public GameObject IntroPanel, SettingsPanel, HUD, PauseMenu, FinalMenu, football;

    /// <summary>
    /// Holds "Team 01" or "Team 02". Start uses it to pick the ball spawn after a goal.
    /// </summary>
    public static string lastToTouch;

    public GameObject musicManager;

    void Awake()
    {

        Time.timeScale = time;
        // The physics step scales with time to keep the steps per real second fixed; a time of 0.5
        // gives 0.01.
        Time.fixedDeltaTime = 0.02F * Time.timeScale;


    }

    /// <summary>
    /// The inspector time scale that Awake, Reset and Unpause restore.
    /// </summary>
    public float time;

	// Use this for initialization
	void Start()
	{
        
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // Must run before the ball is placed below, because it decides which object football
        // refers to.
        SetBall();

        numberOfMen = PlayerPrefs.GetInt("Number of Men");
        goalText.SetActive(false);


        if (demoMode)
        {
            IntroPanel.SetActive(true);
            HUD.SetActive(false);

            BeginDemoMode();
        }
        else
        {
            IntroPanel.SetActive(false);
            HUD.SetActive(true);

            // Only the first load of a match resets the scores; reloads after goals skip it while
            // gameUnderway stays true.
            if (!gameUnderway)
            {
                InitalGameSetup();
            }


            BeginGame();
        }

        rightLabel.text = rightScore.ToString();
        leftLabel.text = leftScore.ToString();
        
        if (rightScore == 0 && leftScore == 0 && lastToTouch == null)
        {
            // Range(0, 100) yields 0 to 99, so 51 of the 100 values place the ball at the blue
            // spawn.
            if (Random.Range(0, 100) < 51)
            {
                football.transform.position = GameObject.FindGameObjectWithTag("Blue Ball Spawn").transform.position;
            }
            else
            {
                football.transform.position = GameObject.FindGameObjectWithTag("Red Ball Spawn").transform.position;
            }
        }
        else if(lastToTouch == "Team 01")
        {
            football.transform.position = GameObject.FindGameObjectWithTag("Blue Ball Spawn").transform.position;
        }
        else
        {
            football.transform.position = GameObject.FindGameObjectWithTag("Red Ball Spawn").transform.position;
        }

        // Kit colours are applied on every load, since the reload rebuilds the sprites.
        foreach (GameObject kit in GameObject.FindGameObjectsWithTag("Kit Red Team"))
        {
            kit.GetComponent<SpriteRenderer>().color = redTeamKitColor;
        }

        foreach (GameObject kit in GameObject.FindGameObjectsWithTag("Kit Blue Team"))
        {
            kit.GetComponent<SpriteRenderer>().color = blueTeamKitColor;
        }
    }

    public void Reset()
    {

        // Reloads the scene by name, after which Start rebuilds the match from the statics.
        Application.LoadLevel("Volleyball");

        Time.timeScale = time;
        // Restores normal speed after the goal slow-motion set by GoalScript.
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
    }

    public void BeginReset()
    {
        // Invoke counts scaled time, so this waits 0.4 seconds of game time.
        Invoke("Reset", 0.4f);
    }

    public GameObject goalText;

    public void GoalScored(string scorer)
    {

        // The goal text shows on every call, but scoring happens only once per load.
        goalText.SetActive(true);

        if (!scored)
        {
            GetComponent<AudioSource>().Play();
            scored = true;
            // A "Blue" scorer credits the right score and sets lastToTouch to "Team 02"; any other
            // string credits the left.
            if (scorer == "Blue") {
                rightScore++;
                rightLabel.text = rightScore.ToString();
                lastToTouch = "Team 02";
            }
            else {
                leftScore++;
                leftLabel.text = leftScore.ToString();
                lastToTouch = "Team 01";
            }

            // Scores rise by one from zero, so equality fires once a side reaches scoreTarget.
            if (leftScore == scoreTarget || rightScore == scoreTarget)
            {
                GameFinished();
            }
        }

    }

    public void GameFinished()
    {
        // Clearing this first makes GoalScript skip its reload, so the final menu stays up.
        gameUnderway = false;
        // At the 0.2 goal slow-motion this takes about 2.5 real seconds.
        Invoke("ShowFinalScreen", 0.5f);

        
    }

    public void ShowFinalScreen()
    {
        HUD.SetActive(false);
        FinalMenu.SetActive(true);
    }


    public void Pause() {
        // A time scale of 0 also freezes pending Invokes, since they count scaled time.
        Time.timeScale = 0;
        PauseMenu.SetActive(true);
        HUD.SetActive(false);
    }

    public void Unpause()
    {
        Time.timeScale = time;
        PauseMenu.SetActive(false);
        HUD.SetActive(true);
    }


    /// <summary>
    /// Reads the saved weather, picks one at random if it is "Random" or empty, then sets the
    /// ground material, ground sprite, sky colour and particle effects to match.
    /// </summary>
    public void SetWeather()
    {
        weather = PlayerPrefs.GetString("Weather");

        if (weather.Equals("Random") || weather.Equals(string.Empty))
        {
            // Values 0 to 32 give Wet, 33 to 65 give Dry and 66 to 99 give Snow.
            int randomNumber = Random.Range(0, 100);

            if (randomNumber < 33)
            {
                weather = "Wet";
            }
            else if (randomNumber < 66)
            {
                weather = "Dry";
            }
            else
            {
                weather = "Snow";
            }
        }

        if (weather.Equals("Wet"))
        {
            // The collider is switched off and back on around the material change.
            Ground.GetComponent<Collider2D>().enabled = false;
            Ground.GetComponent<Collider2D>().sharedMaterial = groundWet;
            Ground.GetComponent<Collider2D>().enabled = true;
            sky.GetComponent<SkyScript>().SetRain();
            rain.gameObject.SetActive(true);
            snow.gameObject.SetActive(false);

            // Clouds are only tinted in this branch; the other branches leave their colour as it
            // is.
            foreach (GameObject cloud in GameObject.FindGameObjectsWithTag("Cloud"))
            {
                cloud.GetComponent<SpriteRenderer>().color = Color.grey;
            }

            Ground.GetComponent<SpriteRenderer>().sprite = dryGroundSprite;

        }

        else if (weather.Equals("Snow"))
        {
            Ground.GetComponent<Collider2D>().enabled = false;
            Ground.GetComponent<Collider2D>().sharedMaterial = groundSnow;
            Ground.GetComponent<Collider2D>().enabled = true;
            sky.GetComponent<SkyScript>().SetSnow();
            rain.gameObject.SetActive(false);
            snow.gameObject.SetActive(true);

            Ground.GetComponent<SpriteRenderer>().sprite = snowGroundSprite;

        }
        else
        {
            Ground.GetComponent<Collider2D>().enabled = false;

            Ground.GetComponent<Collider2D>().sharedMaterial = groundDry;

            Ground.GetComponent<Collider2D>().enabled = true;
            sky.GetComponent<SkyScript>().SetDry();
            rain.gameObject.SetActive(false);
            snow.gameObject.SetActive(false);

            Ground.GetComponent<SpriteRenderer>().sprite = dryGroundSprite;
        }
    }

    public GameObject Ground;
    public PhysicsMaterial2D groundWet, groundDry, groundSnow;
    public ParticleSystem rain, snow;
    public GameObject sky;
    public Sprite snowGroundSprite, dryGroundSprite;

    public void SetBall()
    {
        ballType = "Soccer";
        if (ballType.Equals("Random") || ballType.Equals(string.Empty))
        {


            int randomNumber = Random.Range(0, 100);

            if (randomNumber < 25)
            {
                ballType = "Soccer";
            }
            else if (randomNumber < 50)
            {
                ballType = "American";
            }
            else if (randomNumber < 75)
            {
                ballType = "Tennis";
            }
            else
            {
                ballType = "Beach";
            }
        }

        // All four balls are deactivated first, so only the chosen one stays active.
        beachballPrefab.SetActive(false);
        tennisPrefab.SetActive(false);
        footballPrefab.SetActive(false);
        americanPrefab.SetActive(false);

        if (ballType.Equals("Soccer"))
        {
            footballPrefab.SetActive(true);
            football = footballPrefab;
        }
            

        else if (ballType.Equals("American"))
        {
            americanPrefab.SetActive(true);
            football = americanPrefab;
        }

        else if (ballType.Equals("Beach"))
        {
            beachballPrefab.SetActive(true);
            football = beachballPrefab;
        }

        else
        {
            tennisPrefab.SetActive(true);
            football = tennisPrefab;
        }
           
    }

    public GameObject footballPrefab, americanPrefab, tennisPrefab, beachballPrefab;

    /// <summary>
    /// Loads the team size and applies the weather and ball before the teams are built.
    /// </summary>
    public void SetGameParameters()
    {

        numberOfMen = PlayerPrefs.GetInt("Number of Men");




        // An unset preference reads as 0 and becomes four per side.
        if (numberOfMen == 0)
        {
            numberOfMen = 4;
        }

        SetWeather();
        

        SetBall();
    }

    /// <summary>
    /// Builds both teams and the control buttons from numberOfMen and numberOfPlayers. Every man is
    /// first made human and hidden, and every button is hidden, so only the current setup becomes
    /// visible.
    /// </summary>
    public void BeginGame()
    {
        SetGameParameters();
        foreach (GameObject men in blueTeam)
        {

            men.GetComponentInChildren<MainCharacterScript>().isCPU = false;
            men.SetActive(false);
        }

        foreach (GameObject men in redTeam)
        {
            men.GetComponentInChildren<MainCharacterScript>().isCPU = false;
            men.SetActive(false);
        }


        foreach (GameObject button in redTeamButtons)
        {
            button.SetActive(false);
        }

        foreach (GameObject button in blueTeamButtons)
        {
            button.SetActive(false);
        }

        // With five a side, the whole array is shown, and red is CPU only when numberOfPlayers is
        // 1.
        if (numberOfMen == 5)
        {
            foreach (GameObject men in blueTeam)
            {
                men.SetActive(true);
            }

            foreach (GameObject men in redTeam)
            {
                men.SetActive(true);
                if (numberOfPlayers == 1)
                {
                    men.GetComponentInChildren<MainCharacterScript>().isCPU = true;
                }
            }
        }
        else if (numberOfMen == 1)
        {
            // A single player per side uses index 1 of each array, not index 0.
            blueTeam[1].SetActive(true);
            redTeam[1].SetActive(true);
            redTeam[1].GetComponentInChildren<MainCharacterScript>().isCPU = numberOfPlayers != 2;

        }
        else
        {
            // For 2 to 4 men the first entries are used, and red is CPU unless there are two
            // players.
            for (int i = 0; i < numberOfMen; i++)
            {

                blueTeam[i].SetActive(true);
                redTeam[i].SetActive(true);
                if (numberOfPlayers == 2)
                {
                    redTeam[i].GetComponentInChildren<MainCharacterScript>().isCPU = false;
                }
                else
                {
                    redTeam[i].GetComponentInChildren<MainCharacterScript>().isCPU = true;
                }
            }
        }


        // Button 4 stands apart from the per-man buttons set in the loop below.
        if (numberOfPlayers == 2)
        {
            redTeamButtons[4].SetActive(true);
        }
        else
        {
            redTeamButtons[4].SetActive(false);
        }

        if (numberOfMen == 1)
        {
            if (numberOfPlayers == 2)
            {
                redTeamButtons[0].SetActive(true);
                // In one-a-side two-player games, red button 0 is used in place of button 4.
                redTeamButtons[4].SetActive(false);
            }

            blueTeamButtons[0].SetActive(true);
        }

        else
        {
            blueTeamButtons[4].SetActive(true);
        }

        // Buttons 0 to n-2 are shown, so with 3 men and two players each side gets buttons 0, 1
        // and 4. With 1 man the loop does not run.
        for (int i = 0; i < numberOfMen - 1; i++)
        {
            blueTeamButtons[i].SetActive(true);
            if (numberOfPlayers == 2)
            {
                redTeamButtons[i].SetActive(true);
            }
            else
            {
                redTeamButtons[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Activates five men per side as CPU players, so each team array needs at least five entries.
    /// </summary>
    public void BeginDemoMode()
    {
        gameUnderway = false;
        for (int i = 0; i < 5; i++)
        {
            blueTeam[i].SetActive(true);
            blueTeam[i].GetComponentInChildren<MainCharacterScript>().isCPU = true;


            redTeam[i].SetActive(true);
            redTeam[i].GetComponentInChildren<MainCharacterScript>().isCPU = true;
        }
    }

    public void SetDemoMode(bool on)
    {
        demoMode = on;
    }

    public void SetDemoModeTrue()
    {
        demoMode = true;
    }
    public void SetDemoModeFalse()
    {
        demoMode = false;
    }

    /// <summary>
    /// Returns to the intro in demo mode and reloads, so Start rebuilds the demo.
    /// </summary>
    public void QuitGame()
    {
        
        PauseMenu.SetActive(false);
        IntroPanel.SetActive(true);
        demoMode = true;
        gameUnderway = false;
        Reset();
    }

    public void SetGameUnderway(bool on)
    {
        gameUnderway = on;
    }

    public void SetGameUnderwayFalse()
    {
        gameUnderway = false;
    }

    /// <summary>
    /// Starts a new match: shows the instructions for five scaled seconds, marks the match underway
    /// so later reloads keep the scores, and zeroes both scores.
    /// </summary>
    public void InitalGameSetup()
    {
        instructions.SetActive(true);
        Invoke("HideInstructions", 5.0f);
        gameUnderway = true;
        leftScore = 0;
        rightScore = 0;
    }

    public GameObject instructions;

    public void HideInstructions()
    {
        instructions.SetActive(false);
    }


    //Start game functions

    public void SetNumberOfPlayers(int players)
    {
        numberOfPlayers = players;
    }

    public void SetNumberOfMen(int players)
    {
        // Saves the count so OptionsPanelElfball and SetGameParameters read the same value.
        PlayerPrefs.SetInt("Number of Men", players);
        numberOfMen = players;
    }


    public void Begin1Player()
    {
        IntroPanel.SetActive(false);

        numberOfPlayers = 1;

        // Reset reloads the scene, and the new Start sees demo mode off and sets up a fresh match
        // because gameUnderway is still false.
        demoMode = false;

        Reset();
    }

    public void Begin2Player()
    {
        IntroPanel.SetActive(false);

        numberOfPlayers = 2;

        demoMode = false;


        Reset();
    }

    public void LoadSettings()
    {
        SettingsPanel.SetActive(true);
        IntroPanel.SetActive(false);
    }

    public void LoadMainPanel()
    {
        SettingsPanel.SetActive(false);
        IntroPanel.SetActive(true);
    }
}
