/*
 * Adds an upward jump force on left-click release while grounded, and each frame sets the head's
 * gravity scale from the body's tilt; nothing here sets isGrounded.
 */
using UnityEngine;

public class FootballerController : MonoBehaviour
{

  public Vector2 massCenter;
	// Use this for initialization
	void Start ()
	{
      
	}
	
	void FixedUpdate ()
	{
      if (isGrounded){
      }
	}

    void Update()
    {
        print(GetComponent<Rigidbody2D>().rotation);

        if (Input.GetMouseButtonUp(0) && isGrounded)
        {
            Debug.Log("Pressed left click.");
            // Relative force acts along the body's own up axis, so a tilted body jumps at that
            // angle.
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(0.0f, 10000.0f));

        }

        // Rigidbody2D rotation is in degrees; within plus or minus 10 the head keeps normal
        // gravity.
        if (GetComponent<Rigidbody2D>().rotation < -10 || GetComponent<Rigidbody2D>().rotation > 10)
        {
            if (isGrounded)
            {

                // A negative gravity scale pushes the head upward while the body is tilted and
                // grounded.
                head.GetComponent<Rigidbody2D>().gravityScale = -5.0f;
            }
            else
            {
                head.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
            }
            
        }
        else
        {
            head.GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        }

    }

    public GameObject head, leg01, leg02;

    public bool isGrounded;

    public float stability = 0.3f, speed = 2;



   
}
