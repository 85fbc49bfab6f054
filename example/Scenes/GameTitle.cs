// "Pocket Soccer Title" and "Tiny Fighters Title": the options screen of the soccer and fighting games.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The game type is the only difference between the two title scenes. Every label and toggle is
	/// made under the one options panel.
	/// </summary>
	public static void GameTitle(GameOptionsManager.GameType gameType) {
		MainCamera();
		Make<UnityAnalyticsIntegration>("Analytics");
		GameObject panel = Make("Options Panel");
		UILabel Option(string name) => Label(name + " Label", panel);
		UIToggle Toggle(string name) => Make<UIToggle>(name + " Toggle", panel);

		GameOptionsManager options = Make<GameOptionsManager>("Game Options Manager", null, "Game Options Manager");
		options.currentGameType = gameType;
		options.lblBallType = Option("Ball Type");
		options.lblGravity = Option("Gravity");
		options.lblGameSpeed = Option("Game Speed");
		options.lblWeather = Option("Weather");
		options.lblSpawnType = Option("Spawn Type");
		options.lblTeamSize = Option("Team Size");
		options.musicToggle = Toggle("Music");
		options.proModeToggle = Toggle("Pro Mode");
		// Each toggle's onChange calls the options manager's own handler.
		options.musicToggle.onChange = options.ToggleMusic;
		options.proModeToggle.onChange = options.ToggleProMode;
		options.loadingScreen = Panel("Loading Screen", null, false);
		options.musicManagerPrefab = MusicManagerPrefab();
		// The ad manager is tagged "Ad Manager" and handed over as a prefab, like the music
		// manager.
		options.adManagerPrefab = Engine.Prefab(Make<MyAdManager>("Ad Manager", null, "Ad Manager").gameObject);
	}
}
