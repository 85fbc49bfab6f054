// Stand-in for Unity's rendering types. There is no renderer: these keep the values that the
// scripts set, and the camera maps between world and viewport as an orthographic camera does.
namespace UnityEngine {

	public class Sprite : Object { }

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;

		/// <summary>Whether the object's position lies inside the main camera's view.</summary>
		public bool isVisible {
			get {
				// Unity's `isVisible` is true when any camera renders the object's bounds, the
				// editor's camera included. This stub tests only the object's position against the
				// main camera.
				Camera cam = Camera.main;
				if (!cam || !gameObject.activeInHierarchy) return false;
				Vector3 v = cam.WorldToViewportPoint(transform.position);
				return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
		public Color backgroundColor;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera cam = go.GetComponent<Camera>();
					if (cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 p = transform.position;
			// This stub ignores the camera's rotation. Unity's `ViewportToWorldPoint` takes it
			// into account.
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
		}
	}

	public class ParticleSystem : Component {
		public bool loop = true;
		public float duration = 5;
		public Color startColor = Color.white;
		bool stopped;
		float madeAt = Engine.clock;

		internal override void Made() => madeAt = Engine.clock;

		public void Stop() => stopped = true;

		public bool IsAlive() => !stopped && (loop || Engine.clock - madeAt < duration);
	}

	public class Animator : Behaviour {
		System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

		internal override void Made() => bools = new System.Collections.Generic.Dictionary<string, bool>(bools);

		/// <summary>The bool parameters that were set, for the host's show.</summary>
		public System.Collections.Generic.IReadOnlyDictionary<string, bool> flags => bools;

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}
}
