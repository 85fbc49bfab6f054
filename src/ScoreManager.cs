using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public int player1Score;
    public int player2Score;

    public MusicManager musicManager;
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool CheckWinConditions()
    {
        if(player1Score == 5 || player2Score == 5)
        {
            return true;
        }

        return false;
    }


}
