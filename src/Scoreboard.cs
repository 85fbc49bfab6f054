/*
 * Holds the TextMeshPro labels of the scoreboard; RuleManager writes player names, scores, match
 * conditions and the remaining time into them, and the class adds no behaviour of its own.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour {

    public TMPro.TextMeshPro lblPlayer1;
    public TMPro.TextMeshPro lblPlayer2;

    public TMPro.TextMeshPro lblPlayer1Score;
    public TMPro.TextMeshPro lblPlayer2Score;

    public TMPro.TextMeshPro lblSpeed;
    public TMPro.TextMeshPro lblBallType;
    public TMPro.TextMeshPro lblBallQuantity;
    public TMPro.TextMeshPro lblGravity;

    public TMPro.TextMeshPro lblLegs;

    public TMPro.TextMeshPro lblWeather;

    public TMPro.TextMeshPro lblTimeLeft;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
