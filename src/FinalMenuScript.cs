using UnityEngine;

public class FinalMenuScript : MonoBehaviour {

    public UILabel lbl;

    public Color blueTeam;
    public Color redTeam;

	// Use this for initialization
    void Awake()
    {
        if(UIController.leftScore > UIController.rightScore)
            lbl.text = "Red Team Wins!";
        else
            lbl.text = "Green Team Wins!";
    }

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
