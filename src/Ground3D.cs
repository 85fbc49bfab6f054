using UnityEngine;

public class Ground3D : MonoBehaviour {

	public enum Gametype {
		Football,
		Jetpack
	}
}
