// "Volleyball": the volleyball game.
using UnityEngine;

public static partial class Scenes {
	public static void Volleyball() {
		MainCamera();
	}
}
