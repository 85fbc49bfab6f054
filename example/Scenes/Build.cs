// Helpers that the scene builders share: objects, components and the main camera.
using UnityEngine;

public static partial class Scenes {
	/// <summary>A new object in the loaded scene, under parent when one is given.</summary>
	public static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A new object holding a component of type T, which is returned.</summary>
	public static T Make<T>(string name, GameObject parent = null, string tag = null) where T : Component, new() =>
		Make(name, parent, tag).AddComponent<T>();

	/// <summary>The main camera, orthographic, looking at the origin.</summary>
	public static Camera MainCamera(float size = 8.76f) {
		Camera cam = Make<Camera>("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.orthographicSize = size;
		return cam;
	}
}
