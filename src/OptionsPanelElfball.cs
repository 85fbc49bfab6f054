/*
 * Loads the saved player count into the options toggles and saves a new count when a toggle is
 * chosen.
 */
using UnityEngine;

public class OptionsPanelElfball : MonoBehaviour {

	// Use this for initialization
	void Start () {

        int numberOfMen = PlayerPrefs.GetInt("Number of Men");
        // GetInt returns 0 for a missing key, which is treated as unset and defaulted to 3.
        if (numberOfMen == 0)
        {
            PlayerPrefs.SetInt("Number of Men", 3);
            menToggles[2].value = true;
        }
        else
        {
            // Stored counts are 1-based, so count n ticks toggle n-1.
            menToggles[numberOfMen - 1].value = true;
        }

	}


	// Update is called once per frame
	void Update () {

	}

    public void SetNumberOfMen(GameObject sender)
    {

        print(int.Parse(sender.name));
        // The sender's name must be digits, or int.Parse throws a FormatException.
        PlayerPrefs.SetInt("Number of Men", int.Parse(sender.name));
    }

    public UIToggle[] menToggles;



}
