// Stand-in for Unity's physics types. There is no physics engine: nothing moves or collides by
// itself. Bodies keep their velocities, forces change them over one fixed step, and contacts are
// the messages (OnCollisionEnter2D, OnTriggerEnter…) that the host sends.
namespace UnityEngine {

	public enum ForceMode { Acceleration }

	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;

		/// <summary>The body's angle about z in degrees, that of its transform.</summary>
		public float rotation {
			get => transform.rotation.zAngle;
			set => transform.rotation = Quaternion.Euler(0, 0, value);
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * Time.fixedDeltaTime;

		public void AddRelativeForce(Vector2 relativeForce) => AddForce(transform.rotation * (Vector3)relativeForce);

		public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) => velocity += force * Time.fixedDeltaTime;
	}

	public class PhysicsMaterial2D : Object {
		public float friction = 0.4f;
	}

	public class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
	}

	public class Collider : Component { }

	public struct ContactPoint {
		public Vector3 point;
	}

	/// <summary>A 2D contact: the other object, its collider and the velocity between them.</summary>
	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
		public Vector2 relativeVelocity;
	}

	/// <summary>A 3D contact: the other object, its collider, the velocity between them and the contact points.</summary>
	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct JointMotor2D {
		public float motorSpeed;

		public override string ToString() => $"motorSpeed {motorSpeed}";
	}

	public struct JointAngleLimits2D {
		public float min, max;

		public override string ToString() => $"{min}..{max}";
	}

	public class HingeJoint2D : Behaviour {
		public bool useMotor;
		public JointMotor2D motor;
		public JointAngleLimits2D limits;
		public float jointAngle;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}
}
