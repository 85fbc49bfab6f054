// "Tiny Fighters Main": the fight.
using UnityEngine;

public static partial class Scenes {
	public static void FightingMain() {
		MainCamera();
	}
}
