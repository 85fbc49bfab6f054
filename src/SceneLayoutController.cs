/*
 * Fits the pitch to the screen at start: goals, bounds and both teams are placed at fixed
 * fractions of the camera's viewport width, so the layout follows the screen's aspect ratio.
 */
using UnityEngine;

public class SceneLayoutController : MonoBehaviour {

    public Transform scoreboard;

    public Transform goal1;
    public Transform goal2;

    public Transform topBounds;
    public Transform eastBounds;
    public Transform westBounds;

    public GameObject[] player1Players;
    public GameObject[] player2Players;
	// Use this for initialization
	void Start () {
        // Player placement reads only goal1's y and z, which the goal moves below keep, so calling
        // this first gives the same result.
        SetupPlayerPositions();

        // Goals sit 4% in from each side; goal2 takes goal1's height and depth, so both stand
        // level.
        goal1.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.04f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        goal2.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.96f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);

        // Bounds lie just outside the view: the top one 30% above it, the side ones 5% beyond the
        // left and right edges.
        topBounds.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,1.3f,0));
        eastBounds.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.05f,0.5f,0));
        westBounds.position = Camera.main.ViewportToWorldPoint(new Vector3(1.05f,0.5f,0));

	
	}

    /// <summary>
    /// Five players per team at steps of 0.075 viewport widths: team 1 from 0.45 down to 0.15 and
    /// team 2 mirrored from 0.55 to 0.85, with index 0 nearest the centre; both arrays need five
    /// entries.
    /// </summary>
    public void SetupPlayerPositions()
    { 
        player1Players[4].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.15f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player1Players[3].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.225f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player1Players[2].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.3f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player1Players[1].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.375f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player1Players[0].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.45f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        
        player2Players[4].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.85f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player2Players[3].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.775f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player2Players[2].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.7f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player2Players[1].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.625f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
        player2Players[0].transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.55f,0,0)).x,goal1.transform.position.y,goal1.transform.position.z);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
