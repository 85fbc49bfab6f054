// "Wrestling Main": the wrestling game.
using UnityEngine;

public static partial class Scenes {
	public static void WrestlingMain() {
		MainCamera();
	}
}
