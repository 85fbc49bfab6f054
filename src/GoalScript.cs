/*
 * When the ball enters this goal's trigger outside demo mode, slows time, reports the goal to the
 * UIController, and reloads the scene if the match is still running.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Football" && !UIController.demoMode)
        {
            Time.timeScale = 0.2f;
            // Scaling the physics step with the time scale keeps the physics steps per real second
            // the same, as 0.02 × 0.2 = 0.004.
            Time.fixedDeltaTime = 0.02F * Time.timeScale;

            // This runs before the check below because it may end the match and clear
            // gameUnderway.
            controller.GoalScored(goalOpposition);

            if (UIController.gameUnderway)
            {
                // Invoke counts scaled time, so at a scale of 0.2 this one second lasts about five
                // real seconds.
                Invoke("Reset", 1.0f);
            }

            
        }
    }

    public void Reset()
    {
        controller.Reset();
    }

    public UIController controller;
    public string goalOpposition;
}
