/*
 * Drives one ragdoll wrestler, player or CPU. FixedUpdate keeps the body upright while it is
 * grounded, pushes it sideways, swings both arms with torque and toggles the kick animation. It
 * works from slider values set by UI callbacks or, for CPUs, by random picks. Collisions that are
 * hard enough play a hit sound.
 */
using UnityEngine;

public class WrestlingMainChar2D : MonoBehaviour {
	
	public Rigidbody2D Skeleton;
	public bool isGrounded;
	public float stablizeSpeed;
	public float stability;
	float moveSpeedMax = 45f;
	
	public Rigidbody2D arm01;
	public Rigidbody2D arm02;
	public float arm1Str;
	public float arm2Str;
	public float arm1StrMaster;
	public float arm2StrMaster;
	public float armLiftStr;
	public bool isArmMoving;
	public float armSliderValue;
	public bool isMoving;
	public float moveSliderValue;
	public bool isCPU;
	public bool isDead;
	public Animator anim;
	public Animator anim2;
	
	public string lastTouched;
	
	public MusicManager thisMusicManager;
	
	// Use this for initialization
	void Start () {
		Skeleton = GetComponent<Rigidbody2D> ();

		if (isCPU == false) {
			// CPU wrestlers skip this lookup; SpawnWrestler in the controller gives them the music
			// manager instead.
			thisMusicManager = GameObject.FindGameObjectWithTag ("Music Manager").GetComponent<MusicManager> ();	
		}

		if (isCPU == true) {
			// Values 52 to 99 (48 in 100) swing the arms one way and the rest the other way.
			if (Random.Range (0, 100) > 51){
				armSliderValue = 1;
			}else{
				armSliderValue = -1;
			}

		}

	}
	
	public float DetectPlayerLocation(Vector2 A, Vector2 B){

		// Negated 2D cross product; for example, A = (1,0) and B = (0,1) gives -1, and the sign
		// shows which side of A B is on.
		return (-A.x * B.y) + (A.y*B.x);
	}
	

	
	void FixedUpdate () {
		
		if (isDead == false) {
			
			
			
			//Stabilize Body
			if (isGrounded == true) {
				float currAngle = Mathf.Atan2 (this.gameObject.transform.up.x, this.gameObject.transform.up.y);
				// Projects the lean forward using the current spin, so the corrective torque
				// begins to act before the body tips too far.
				float futureAngle = (currAngle - Skeleton.angularVelocity * stability / stablizeSpeed);  //extrapolate
				float targetY = Mathf.Sin (futureAngle);
				Skeleton.AddTorque (targetY * stablizeSpeed);
				

			}

			//CPU movement
			if (isCPU == true){
				isMoving = true;
				isArmMoving = true;
				// About 1 step in 100 flips the CPU's direction; from a standstill, 0 to 50 picks
				// right (+1) and the rest picks left.
				if (Random.Range(0, 100) < 1){
					if (moveSliderValue == 0){
						if (Random.Range (0, 100) < 51){
							moveSliderValue = 1;
						}else{
							moveSliderValue = -1;

						}

					}else if (moveSliderValue == 1){
						moveSliderValue = - 1;
					}else{
						moveSliderValue = 1;
					}
				}
			}
			
			
			//Move the Skeleton
			if (isMoving == true) {
				
				if (isGrounded == true) {
					Skeleton.AddForce (new Vector2 (moveSliderValue * moveSpeedMax, 0));
					
				}else{
					// Airborne pushes use 70% of the ground force.
					Skeleton.AddForce (new Vector2 (moveSliderValue * moveSpeedMax * 0.7f, 0));
					
				}
				
			}
			

			if (isArmMoving == true) {
				arm01.AddTorque (arm1Str * armSliderValue);
				arm02.AddTorque (arm2Str * armSliderValue);
			}


			
			
			if (isMoving == true && isGrounded == true) {
				// Flips the kick flag on every physics step while the wrestler moves on the
				// ground, which keeps the legs cycling.
				anim.SetBool ("Kick", (!anim.GetBool ("Kick")));
				anim2.SetBool ("Kick", (!anim2.GetBool ("Kick")));
			}else {
				anim.SetBool("Kick", false);
				anim2.SetBool("Kick", false);
			}
			
		}


		
	}
	

	
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SliderDown(){
		isArmMoving = true;
	}

	public void SliderUp(){

		isArmMoving = false;
	}
	
	public void SliderChanged(float sliderValue){
		// Maps a slider from 0–1 to -1–1; for example, 0.75 becomes 0.5.
		armSliderValue = (sliderValue * 2) - 1;
	}
	
	public void MoveSliderUp(){
		isMoving = false;
	}
	
	public void MoveSliderDown(){
		isMoving = true;
	}
	
	public void MoveSliderChanged(float sliderValue){
		moveSliderValue = (sliderValue * 2) - 1;
	}
	
	public void Kill(){
		isDead = true;

	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		MonoBehaviour.print (collision.relativeVelocity.magnitude);
		
		// Only impacts faster than 10 units, and not with the ground, play a sound, and the speed
		// is passed to the music manager.
		if (collision.relativeVelocity.magnitude > 10 && !collision.gameObject.tag.Equals("Ground")) {
		
			thisMusicManager.PlayHitSFX (collision.relativeVelocity.magnitude);
		}
	}
}
