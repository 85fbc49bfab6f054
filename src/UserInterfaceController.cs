/*
 * Switches between simple and pro HUD layouts, and pauses or resumes the game by toggling UI
 * objects and Time.timeScale. SetupHUD shows the layout that matches ProMode, and HideHUD hides
 * every HUD object. LoadPauseMenu saves the current time scale before setting it to zero, and
 * UnpauseMenu restores the saved value, so a resume must follow a pause.
 */
using UnityEngine;

public class UserInterfaceController : MonoBehaviour {

    public bool ProMode;

    public GameObject simpleHUD;
    public GameObject proHUD;

    public GameObject simpleHUD1Player;
    public GameObject proHUD1Player;

    public GameObject introHUD;

    public UILabel lblConditions;
    public UILabel lblStartTitle;

    public GameObject goalPanel;
    public GameObject goalBanner;
    public UILabel lblGoal;

    public GameObject gameOverPanel;
    public GameObject gameOverBanner;
    public UILabel lblGameOver;

    public GameObject pauseMenu;

    /// <summary>
    /// Holds the time scale from before the pause. It only has a meaningful value after
    /// LoadPauseMenu has run.
    /// </summary>
    public float currentTimeScale;

    public GameObject loadingPanel;

    public int NumberOfPlayers;

	void Start () {
	
	}

    #region Helper Functions
    public void SetupHUD()
    {
        if(ProMode)
        {
            simpleHUD.SetActive(false);
            proHUD.SetActive(true);
        }
        else
        {
            simpleHUD.SetActive(true);
            proHUD.SetActive(false);
        }

        // The one-player HUD objects are only set when there is exactly one player. For any other
        // count they keep whatever active state they already had.
        if(NumberOfPlayers == 1)
        {
            simpleHUD1Player.SetActive(!ProMode);
            proHUD1Player.SetActive(ProMode);
        }
    }

    public void HideHUD()
    {
        simpleHUD.SetActive(false);
        proHUD.SetActive(false);

        simpleHUD1Player.SetActive(false);
        proHUD1Player.SetActive(false);
    }

    //Pause Menu
    public void LoadPauseMenu()
    {
        currentTimeScale = Time.timeScale;
        Time.timeScale = 0;

        HideHUD();

        pauseMenu.SetActive(true);
    }

    public void UnpauseMenu()
    {
        pauseMenu.SetActive(false);
        SetupHUD();

        Time.timeScale = currentTimeScale;
    }
    #endregion
}
