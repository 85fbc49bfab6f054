/*
 * Applies a torque that rights the body while it is grounded, setting the flag on contact with
 * Floor and clearing it when contact with FloorExit ends.
 */
using UnityEngine;

public class StraigtenUp : MonoBehaviour
{

    public float stability = 0.3f, speed = 2;
    public bool isGrounded;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
        if (isGrounded)
        {
            // The angle is 0 when the body is upright and in radians.
            float headAngle = Mathf.Atan2(transform.up.x, transform.up.y);


            // Subtracting the scaled angular velocity damps the swing, and sin keeps the torque
            // between -1 and 1 times speed.
            float bodyTorque = headAngle - GetComponent<Rigidbody2D>().angularVelocity * stability / speed;
            float torqueForce = Mathf.Sin(bodyTorque);
            GetComponent<Rigidbody2D>().AddTorque(torqueForce * speed);
        }
	}

    void Update()
    {

        
    }

    public void OnCollisionEnter2D(Collision2D hit)
    {
        print(hit.gameObject.tag);
        
        if (hit.gameObject.tag == "Floor")
        {
            // The exit check below uses a different tag, so leaving a Floor object does not clear
            // this flag.
            isGrounded = true;
        }

    }

    public void OnCollisionExit2D(Collision2D hit)
    {
        if (hit.gameObject.tag == "FloorExit")
        {
            isGrounded = false;
        }
    }
}
