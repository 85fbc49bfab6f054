// "Jetmania Title" and "Jetmania Main": the jetpack game.
using UnityEngine;

public static partial class Scenes {
	public static void JetmaniaTitle() {
		MainCamera();
	}
	public static void JetmaniaMain() {
		MainCamera();
	}
}
