/*
 * Drives the Sandbox scene's sample objects through the command host and direct edits of their
 * components. Every test first calls Play.Start, so it finds its objects afresh by name. It then
 * tilts a body, sets a flag or sends a message, and asserts on velocities, gravity scales, joint
 * motors and limits, or collider lists. A command names an object, quoting names that hold spaces,
 * then a message or member, and for collision or trigger messages the other object.
 */
using System;
using AlviTra.PixelScifiLandscape.Sample;
using UnityEngine;
using Xunit;

public class SandboxTests {
	[Fact]
	public void StartLoadsTheSceneAndTheCommandsDriveIt() {
		Play.Start("Sandbox");
		// Output redirects the console only for this block, so every line the commands print lands
		// in one string that the asserts below search by substring.
		string shown = Play.Output(() => {
			Host.Execute("show");
			Host.Execute("send \"Straighten Up\" OnCollisionEnter2D Floor");
			Host.Execute("set \"Straighten Up\" Rigidbody2D.rotation 45");
			Host.Execute("set \"Straighten Up\" Rigidbody2D.isVisible true");
			Host.Execute("show \"Straighten Up\"");
			Host.Execute("send Runner NoSuchMethod");
			// The wait advances scene time by half a second; the range lets the frames already run
			// push it slightly past 0.5 but not beyond 0.65.
			Host.Execute("wait 0.5");
		});
		Assert.Contains("Scene: Sandbox", shown);
		Assert.Contains("layer 0, position (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)", shown);
		Assert.Contains("StraigtenUp: stability=0.3 speed=2 isGrounded=True enabled=True", shown);
		Assert.Contains(" rotation=45", shown);
		Assert.Contains("No public field or settable property Rigidbody2D.isVisible", shown);
		Assert.Contains("SendMessage NoSuchMethod has no receiver!", shown);
		Assert.InRange(Time.timeSinceLevelLoad, 0.5f, 0.65f);
	}

	[Fact]
	public void FootballerJumpsOnAClickAndFloatsItsHeadWhenTilted() {
		Play.Start("Sandbox");
		Rigidbody2D body = Play.Get<Rigidbody2D>("Footballer");
		Rigidbody2D head = Play.Get<Rigidbody2D>("Head");
		// Turned 90 degrees, a click must push the body along negative x with almost no vertical
		// speed and set the head's gravity scale to -5.
		body.rotation = 90;
		Host.Execute("click");
		Assert.True(body.velocity.x < -100 && Math.Abs(body.velocity.y) < 1);
		Assert.Equal(-5, head.gravityScale);
		// Once not grounded, a zero wait runs a frame that returns the head to scale 1; grounded
		// again at 5 degrees, it stays 1.
		Play.Get<FootballerController>("Footballer").isGrounded = false;
		Host.Execute("wait 0");
		Assert.Equal(1, head.gravityScale);
		body.rotation = 5;
		Play.Get<FootballerController>("Footballer").isGrounded = true;
		Host.Execute("wait 0");
		Assert.Equal(1, head.gravityScale);
	}

	[Fact]
	public void StraightenUpIsGroundedByTheFloorAndTurnedBackUpright() {
		Play.Start("Sandbox");
		StraigtenUp straighten = Play.Get<StraigtenUp>("Straighten Up");
		Rigidbody2D body = straighten.GetComponent<Rigidbody2D>();
		body.rotation = 45;
		// Leaving the floor while tilted gives no spin; entering it starts a negative spin back
		// toward upright, and exiting a different object still clears isGrounded.
		Host.Execute("send \"Straighten Up\" OnCollisionExit2D Floor");
		Assert.True(body.angularVelocity == 0);
		Host.Execute("send \"Straighten Up\" OnCollisionEnter2D Floor");
		Assert.True(body.angularVelocity < 0);
		Host.Execute("send \"Straighten Up\" OnCollisionExit2D \"Floor Exit\"");
		Assert.False(straighten.isGrounded);
	}

	[Fact]
	public void CharacterControllerPushesAlongItsOwnUp() {
		Play.Start("Sandbox");
		Rigidbody2D body = Play.Get<Rigidbody2D>("Character Controller");
		body.rotation = -90;
		Host.Execute("send \"Character Controller\" ApplyUpwardsForce");
		Assert.True(body.velocity.x > 10 && Math.Abs(body.velocity.y) < 0.01f);
	}

	[Fact]
	public void RunnerAlternatesItsLegsAndStopsAtNinetyDegrees() {
		Play.Start("Sandbox");
		RunningCharacterScript runner = Play.Get<RunningCharacterScript>("Runner");
		// Each ChangeLeg call swaps which hip runs at -200 and which at 100, and which knee is
		// locked with equal limits while the other opens to -60; at a 90 degree hip angle the next
		// frame stops both motors.
		Host.Execute("send Runner ChangeLeg");
		Assert.True(runner.Hip01.useMotor && runner.Hip02.useMotor);
		Assert.Equal(-200, runner.Hip01.motor.motorSpeed);
		Assert.Equal(100, runner.Hip02.motor.motorSpeed);
		Assert.Equal(0, runner.Knee02.limits.max - runner.Knee02.limits.min);
		Assert.Equal(-60, runner.Knee01.limits.min);
		Host.Execute("send Runner ChangeLeg");
		Assert.Equal(100, runner.Hip01.motor.motorSpeed);
		Assert.Equal(0, runner.Knee01.limits.max - runner.Knee01.limits.min);
		Assert.Equal(-60, runner.Knee02.limits.min);
		runner.Hip01.jointAngle = 90;
		Host.Execute("wait 0");
		Assert.False(runner.Hip01.useMotor || runner.Hip02.useMotor);
	}

	[Fact]
	public void LadderTriggersRegisterAndUnregisterTheirCollider() {
		Play.Start("Sandbox");
		Character_LadderTester tester = Play.Get<Character_LadderTester>("Ladder Character");
		// Only the Ladder Trigger's collider is added on enter and removed on exit; the other
		// trigger changes the list in neither direction.
		Host.Execute("send \"Ladder Character\" OnTriggerEnter2D \"Other Trigger\"");
		Assert.Empty(tester.ladderColliders);
		Host.Execute("send \"Ladder Character\" OnTriggerEnter2D \"Ladder Trigger\"");
		Assert.Equal(Play.Get<Object_Ladder_Collider>("Ladder Trigger"), Assert.Single(tester.ladderColliders));
		Host.Execute("send \"Ladder Character\" OnTriggerExit2D \"Other Trigger\"");
		Assert.Single(tester.ladderColliders);
		Host.Execute("send \"Ladder Character\" OnTriggerExit2D \"Ladder Trigger\"");
		Assert.Empty(tester.ladderColliders);
	}
}
