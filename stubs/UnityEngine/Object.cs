// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): scene membership, components, copies and destruction. No renderer or physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Unity's `DontDestroyOnLoad` also keeps the whole object when given a component. This stub
	/// ignores a `Component` argument.
	/// </summary>
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && !this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Copy(original, position, rotation);

		public static void Destroy(Object obj) => Engine.MarkDestroyed(obj);

		/// <summary>The components of type T on active objects of the loaded scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.ToArray().Where(o => o.activeInHierarchy && o).SelectMany(o => o.components.OfType<T>()).ToArray();

		public static void DontDestroyOnLoad(Object obj) {
			if (obj is GameObject go) go.transform.root.gameObject.kept = true;
		}

		internal Object CloneShallow() => (Object)MemberwiseClone();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab;
		bool active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !destroyed && !prefab && Engine.objects.Contains(transform.root.gameObject);

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && live) Engine.Wake(this);
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t && c) return t;
			return default(T);
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (!activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			// Unity logs this as an error in its console. This stub only writes a line to standard
			// output.
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> ActiveInScene() => Engine.objects.ToArray().Where(o => o.activeInHierarchy && !o.destroyed);

		/// <summary>
		/// An undefined tag just finds nothing in this stub. Unity throws a `UnityException`
		/// instead.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => ActiveInScene().FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => ActiveInScene().Where(o => o.tag == tag).ToArray();

		/// <summary>For the host: the active object of that name, else an inactive one; as in Unity,
		/// "A/B" is the child B of the object A.</summary>
		public static GameObject Find(string name) {
			int slash = name.LastIndexOf('/');
			if (slash > 0) return Find(name.Substring(0, slash))?.transform.FindChild(name.Substring(slash + 1))?.gameObject;
			// Falling back to an inactive object is this stub's own behaviour. Unity's
			// `GameObject.Find` returns only active objects and gives null otherwise.
			return ActiveInScene().FirstOrDefault(o => o.name == name) ?? Engine.objects.FirstOrDefault(o => o.name == name && !o.destroyed);
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		/// <summary>Called on a component made by Instantiate, after its fields are copied.</summary>
		internal virtual void Made() { }
		public Transform transform => gameObject.transform;
		public override string name => gameObject.name;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		/// <summary>
		/// Changing `enabled` only stores the flag in this stub. Unity also calls the script's
		/// `OnEnable` or `OnDisable`.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.AddInvoke(this, methodName, time, repeatRate);

		public static void print(object message) => Console.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
