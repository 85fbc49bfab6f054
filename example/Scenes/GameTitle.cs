// "Pocket Soccer Title" and "Tiny Fighters Title": the options screen of the soccer and fighting games.
using UnityEngine;

public static partial class Scenes {
	public static void GameTitle(GameOptionsManager.GameType gameType) {
		MainCamera();
	}
}
