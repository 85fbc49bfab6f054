// "Sandbox": the scripts that no loaded scene holds, each on an object of its own.
using AlviTra.PixelScifiLandscape.Sample;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Each script sits on its own object, together with only the parts it refers to.
	/// </summary>
	public static void Sandbox() {
		MainCamera();
		// Two floor colliders, tagged "Floor" and "FloorExit", sit one unit apart.
		Make("Floor", null, "Floor", 0, -5).AddComponent<Collider2D>();
		Make("Floor Exit", null, "FloorExit", 0, -6).AddComponent<Collider2D>();

		FootballerController footballer = Make<FootballerController>("Footballer");
		// The footballer starts grounded, with its head and both legs as children.
		footballer.isGrounded = true;
		footballer.gameObject.AddComponent<Rigidbody2D>();
		footballer.head = Make("Head", footballer.gameObject, null, 0, 1);
		footballer.head.AddComponent<Rigidbody2D>();
		footballer.leg01 = Make("Leg 01", footballer.gameObject, null, -0.2f, -1);
		footballer.leg02 = Make("Leg 02", footballer.gameObject, null, 0.2f, -1);

		Make<StraigtenUp>("Straighten Up").gameObject.AddComponent<Rigidbody2D>();
		Make<CharacterControllerFootball>("Character Controller").gameObject.AddComponent<Rigidbody2D>();

		RunningCharacterScript runner = Make<RunningCharacterScript>("Runner");
		runner.legSpeed = 200;
		runner.kneeAngleMin = -60;
		runner.kneeAngleMax = 0;
		// The hips hang off the runner and each knee under its hip. Knee angles range from -60 to
		// 0, with a leg speed of 200.
		runner.Hip01 = Make<HingeJoint2D>("Hip 01", runner.gameObject);
		runner.Hip02 = Make<HingeJoint2D>("Hip 02", runner.gameObject);
		runner.Knee01 = Make<HingeJoint2D>("Knee 01", runner.Hip01.gameObject);
		runner.Knee02 = Make<HingeJoint2D>("Knee 02", runner.Hip02.gameObject);

		GameObject character = Make("Ladder Character");
		character.AddComponent<Collider2D>();
		// The tester and the listener share one object, and the listener is given that tester.
		character.AddComponent<Character_LadderTesterListener>().ladderTester = character.AddComponent<Character_LadderTester>();
		Object_Ladder ladder = Make<Object_Ladder>("Ladder");
		// The trigger is a child of the ladder and refers to it.
		Object_Ladder_Collider trigger = Make<Object_Ladder_Collider>("Ladder Trigger", ladder.gameObject);
		trigger.ladder = ladder;
		trigger.gameObject.AddComponent<Collider2D>();
		// A collider without any ladder script, for contacts that are not with the ladder.
		Make("Other Trigger").AddComponent<Collider2D>();
	}
}
