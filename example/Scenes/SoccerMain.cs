// "Pocket Soccer Main": the soccer match.
using UnityEngine;

public static partial class Scenes {
	public static void SoccerMain() {
		MainCamera();
	}
}
