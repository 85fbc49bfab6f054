/*
 * Drives one player body: it finds the ball and legs, lets a CPU player jump at random, more often
 * when near the ball, and applies a restoring torque after a fall until the body has stayed level
 * for a while. Jump sends a kick event to both legs in football mode, and ApplyUpwardsForce
 * launches the body toward the ball. GroundScript sets isGrounded, which gates both the uprighting
 * and most jumps.
 */
using UnityEngine;



public class MainCharacterScript : MonoBehaviour {

    public float stability = 0.3f;

    public float stablizeSpeedCumulator;

    public float stablizeSpeed = 100.0f, jumpSpeed = 1700.0f;
    public bool isGrounded;
    public bool isStuck;
    public bool jumpDelayed;
    public bool isOnPlayer;
    public GameObject football;
    public GameObject leg01, leg02;
    public bool isCPU;
    public float timeOnGround;

    public float BallMagnetism;

    public bool hasFallen;

    public enum GameTypes { Football, Volleyball };

    public GameTypes currentGameType;



	// Use this for initialization
	void Awake () {
	
	}

    /// <summary>
    /// These values replace whatever the inspector set for stability and stablizeSpeed.
    /// </summary>
    void Start()
    {
        stability = 0.1f;
        stablizeSpeed = 90.0f;
        football = GameObject.FindGameObjectWithTag("Football");
        leg01 = transform.FindChild("Leg 01").gameObject;
        leg02 = transform.FindChild("Leg 02").gameObject;
    }
	
    void Update()
    {



    }

    void FixedUpdate()
    {
        if (isCPU)
        {
            // The chance rises as the ball gets closer: at distance 1 the range is 0 to 100, so a
            // step jumps about 10% of the time, and below 0.1 every step jumps.
            if ((Random.Range(0, Vector2.Distance(gameObject.transform.position, football.transform.position) * 100)) < 10)
            {
                Jump();

            }
        }

        // The cast truncates, so the exact-zero test below counts any angle strictly between -1
        // and 1 degrees.
        int rotation = (int)GetComponent<Rigidbody2D>().rotation;

        if (isGrounded)
        {

            if (rotation >= 55 || rotation <= -55)
            {
                hasFallen = true;
               
            }
            else if (rotation == 0 && hasFallen)
            {
                timeOnGround++;
                // Only physics steps where the body is level count, so 101 level steps end the
                // fallen state.
                if (timeOnGround > 100)
                {
                    timeOnGround = 0;
                    hasFallen = false;
                }
            }

            if (hasFallen)
            {
                // In radians, 0 when the body is upright and positive when its up axis leans
                // toward +x.
                float headAngle = Mathf.Atan2(transform.up.x, transform.up.y);



                // Angular velocity damps the angle, which slows the swing back. With headAngle 0.5
                // and no spin, sin(0.5) ≈ 0.479, giving a torque of about 43 at speed 90.
                float bodyTorque = headAngle - GetComponent<Rigidbody2D>().angularVelocity * stability / (stablizeSpeed);
                float torqueForForce = Mathf.Sin(bodyTorque);
                GetComponent<Rigidbody2D>().AddTorque(torqueForForce * stablizeSpeed);
            }
            



        }
        
        
    }

    public void ResetJump()
    {
        jumpDelayed = false;
    }

    /// <summary>
    /// Both branches call the same force method, and only football mode also kicks the legs.
    /// </summary>
    public void Jump() {
        if (currentGameType == GameTypes.Football) { 
            leg01.GetComponent<PlayMakerFSM>().SendEvent("KICK");
            leg02.GetComponent<PlayMakerFSM>().SendEvent("KICK");

                ApplyUpwardsForce();

       }

       else if(currentGameType == GameTypes.Volleyball)
       {
           ApplyUpwardsForce();
       }
    }

    public void ApplyUpwardsForce()
    {


        // The distance is halved, so at distance 6 with BallMagnetism 40 the sideways force falls
        // between 10 and 120 toward the ball.
        float ballDistance = Vector2.Distance(gameObject.transform.position, football.transform.position);
        ballDistance /= 2;
        float headAngle = Mathf.Atan2(transform.up.x, transform.up.y);

        // A jump needs the body grounded and within about 57 degrees of upright, or nearly still
        // and not inside the one-second delay; the delay does not block the grounded case.
        if ((isGrounded && (headAngle < 1.0f && headAngle > -1.0f)) || (GetComponent<Rigidbody2D>().velocity.magnitude  < 0.2 && !jumpDelayed))
        {

            GetComponent<AudioSource>().Play();
            hasFallen = false;
            jumpDelayed = true;
            // Invoke counts scaled time, so slow motion stretches this delay.
            Invoke("ResetJump", 1);

            float xForce;

            if (transform.position.x > football.transform.position.x)
            {
                xForce = Random.Range(-BallMagnetism * ballDistance, -10.0f);
            }
            else
            {
                xForce = Random.Range(10.0f, BallMagnetism * ballDistance);
            }
            // In local space the jump force follows the body's up axis.
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(xForce, jumpSpeed));
        }

    }
}
