/*
 * Drives a two-legged running stride with hinge motors. Each ChangeLeg call swaps which leg
 * swings, spinning one hip at full legSpeed and the other at half speed in the opposite direction,
 * locking one knee straight and freeing the other within the knee limits. Update cuts both hip
 * motors once Hip01 reaches 90 degrees.
 */
using UnityEngine;

public class RunningCharacterScript : MonoBehaviour {

	public HingeJoint2D Hip01;
	public HingeJoint2D Hip02;
	public HingeJoint2D Knee01;
	public HingeJoint2D Knee02;

	public float kneeAngleMax;
	public float kneeAngleMin;
	
	public bool isFirstLeg;

	public float legSpeed;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if(Hip01.jointAngle >= 90)
		{
			Hip01.useMotor = false;
			Hip02.useMotor = false;
		}
	}

	public void ChangeLeg()
	{
		Hip01.useMotor = true;
		Hip02.useMotor = true;
		
		if(isFirstLeg)
		{			
			isFirstLeg = false;
			// Motor and limit values are structs, so each is copied, edited and assigned back.
			JointMotor2D motor = Hip01.motor;
			motor.motorSpeed = legSpeed/2;
			Hip01.motor = motor;
			motor = Hip02.motor;
			motor.motorSpeed = -legSpeed;
			Hip02.motor = motor;
			
			JointAngleLimits2D limits = Knee01.limits;
			limits.min = 0;
			limits.max = 0;
			Knee01.limits = limits;
			limits = Knee02.limits;
			limits.min = kneeAngleMin;
			limits.max = kneeAngleMax;
			Knee02.limits = limits;	
		}
		else
		{
			isFirstLeg = true;	
			JointMotor2D motor = Hip01.motor;
			motor.motorSpeed = -legSpeed;
			Hip01.motor = motor;
			motor = Hip02.motor;
			motor.motorSpeed = legSpeed/2;
			Hip02.motor = motor;
			
			JointAngleLimits2D limits = Knee02.limits;
			limits.min = 0;
			limits.max = 0;
			Knee02.limits = limits;
			limits = Knee01.limits;
			limits.min = kneeAngleMin;
			limits.max = kneeAngleMax;
			Knee01.limits = limits;
		}
		
	}
}
