// "Volleyball": the volleyball game: two teams of up to five men, the red on the left and the blue
// (shown green) on the right, four balls of which one is in play, two goals, the weather and the menus.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Most objects built below are stored on the UI controller, and the goals point back to it.
	/// </summary>
	public static void Volleyball() {
		MainCamera();
		UIController ui = Make<UIController>("UI");
		ui.gameObject.AddComponent<AudioSource>();
		ui.time = 1.2f;
		ui.scoreTarget = 5;
		ui.redTeamKitColor = new Color(0.9f, 0.1f, 0.1f);
		ui.blueTeamKitColor = new Color(0.1f, 0.7f, 0.2f);

		// Unlike Scenes.Panel, this one has no parent and can add a title label. The label is made
		// before the panel's active state is set.
		GameObject Panel(string name, bool shown, string titleName = null, string title = null) {
			GameObject panel = Make(name);
			if (titleName != null) Label(titleName, panel, title);
			panel.SetActive(shown);
			return panel;
		}
		// All four balls start at (0, 3) tagged "Football". They are assigned as scene objects,
		// not passed through Engine.Prefab.
		GameObject Ball(string name) {
			GameObject ball = Make(name, null, "Football", 0, 3);
			ball.AddComponent<FootballScript>();
			ball.AddComponent<Rigidbody2D>();
			ball.AddComponent<Collider2D>();
			ball.AddComponent<AudioSource>();
			return ball;
		}
		PhysicsMaterial2D Material(string name, float friction) => new PhysicsMaterial2D { name = name, friction = friction };
		// The legs sit 0.2 either side of the man at y -4.5 and share his team tag. The hitbox
		// below them is tagged "HitBox" and refers to the man's script.
		GameObject Player(string team, int number, string teamTag, string kitTag, float x) {
			string name = team + " " + number;
			GameObject man = Make(name, null, teamTag, x, -3.5f);
			MainCharacterScript script = man.AddComponent<MainCharacterScript>();
			script.BallMagnetism = 30;
			man.AddComponent<Rigidbody2D>();
			man.AddComponent<AudioSource>();
			Make("Leg 01", man, teamTag, x - 0.2f, -4.5f).AddComponent<PlayMakerFSM>();
			Make("Leg 02", man, teamTag, x + 0.2f, -4.5f).AddComponent<PlayMakerFSM>();
			GameObject hitBox = Make(name + " HitBox", man, "HitBox", x, -4.8f);
			hitBox.AddComponent<Collider2D>();
			hitBox.AddComponent<PlayerHitboxController>().skeleton = script;
			Make(name + " Kit", man, kitTag, x, -3.5f).AddComponent<SpriteRenderer>();
			return man;
		}
		// Five labels reading "Jump" per team, one per man.
		GameObject[] Buttons(string team, GameObject hud) {
			GameObject[] buttons = new GameObject[5];
			for (int i = 0; i < 5; i++) buttons[i] = Label(team + " Button " + (i + 1), hud, "Jump").gameObject;
			return buttons;
		}

		ui.footballPrefab = Ball("Football");
		ui.americanPrefab = Ball("American Football");
		ui.tennisPrefab = Ball("Tennis Ball");
		ui.beachballPrefab = Ball("Beach Ball");

		SkyScript sky = Make<SkyScript>("Sky");
		// The sprite's colour and sky.dry are given the same light blue.
		sky.gameObject.AddComponent<SpriteRenderer>().color = sky.dry = new Color(0.5f, 0.8f, 1);
		sky.night = new Color(0.05f, 0.05f, 0.2f);
		sky.rain = new Color(0.45f, 0.5f, 0.55f);
		sky.snow = new Color(0.8f, 0.85f, 0.9f);
		ui.sky = sky.gameObject;
		for (int i = 1; i <= 6; i++) Make<StarScript>("Star " + i);
		// The clouds sit at x -6, 0 and 6, at y 6.
		for (int i = 1; i <= 3; i++) Make("Cloud " + i, null, "Cloud", 6 * i - 12, 6).AddComponent<SpriteRenderer>();

		ui.Ground = Make("Ground", null, null, 0, -5);
		ui.Ground.AddComponent<GroundScript>();
		// The ground starts with the dry material and sprite, and both are also kept on the UI.
		// The wet and snow materials have friction 0.1 and 0.3, against 0.6 for dry.
		ui.Ground.AddComponent<Collider2D>().sharedMaterial = ui.groundDry = Material("Dry Ground", 0.6f);
		ui.Ground.AddComponent<SpriteRenderer>().sprite = ui.dryGroundSprite = new Sprite { name = "Dry Ground" };
		ui.groundWet = Material("Wet Ground", 0.1f);
		ui.groundSnow = Material("Snow Ground", 0.3f);
		ui.snowGroundSprite = new Sprite { name = "Snow Ground" };
		ui.rain = Make<ParticleSystem>("Rain");
		ui.snow = Make<ParticleSystem>("Snow");
		// Rain and snow particles start hidden.
		ui.rain.gameObject.SetActive(false);
		ui.snow.gameObject.SetActive(false);

		// A goal's opposition is the team that plays on the other half: the left goal at x -8
		// names "Blue".
		foreach ((string name, float x, string opposition) in new[] { ("Left Goal", -8f, "Blue"), ("Right Goal", 8f, "Red") }) {
			GoalScript goal = Make(name, null, null, x, -5.5f).AddComponent<GoalScript>();
			goal.controller = ui;
			goal.goalOpposition = opposition;
		}
		// Posts at x -13 and 13 carry the sound manager and its audio source.
		foreach ((string name, float x) in new[] { ("Left Post", -13f), ("Right Post", 13f) }) {
			GameObject post = Make(name, null, null, x, -3);
			post.AddComponent<FootballSoundManager>();
			post.AddComponent<AudioSource>();
		}
		Make("Red Ball Spawn", null, "Red Ball Spawn", -5, 3);
		Make("Blue Ball Spawn", null, "Blue Ball Spawn", 5, 3);

		ui.blueTeam = new GameObject[5];
		ui.redTeam = new GameObject[5];
		// Blue men stand at x 4, 6, 8, 10, 12 and red men at -4 to -12. Blue gets the tag "Team
		// 01" and red gets "Team 02".
		for (int i = 0; i < 5; i++) {
			ui.blueTeam[i] = Player("Blue", i + 1, "Team 01", "Kit Blue Team", 2 + 2 * i);
			ui.redTeam[i] = Player("Red", i + 1, "Team 02", "Kit Red Team", -2 - 2 * i);
		}

		// The intro and settings panels start shown. Settings is hidden only after its five
		// toggles, named 1 to 5, have been made.
		ui.IntroPanel = Panel("Intro Panel", true, "Title", "Volleyball");
		ui.SettingsPanel = Panel("Settings Panel", true, "Settings Title", "Men a side");
		OptionsPanelElfball options = ui.SettingsPanel.AddComponent<OptionsPanelElfball>();
		options.menToggles = new UIToggle[5];
		for (int i = 0; i < 5; i++) options.menToggles[i] = Make<UIToggle>((i + 1).ToString(), ui.SettingsPanel);
		ui.SettingsPanel.SetActive(false);

		ui.HUD = Panel("HUD", true);
		ui.leftLabel = Label("Left Score", ui.HUD, "0");
		ui.rightLabel = Label("Right Score", ui.HUD, "0");
		ui.blueTeamButtons = Buttons("Blue", ui.HUD);
		ui.redTeamButtons = Buttons("Red", ui.HUD);

		ui.PauseMenu = Panel("Pause Menu", false, "Pause Title", "Paused");
		// The final menu gets its script and winner label while shown, and is hidden afterwards.
		ui.FinalMenu = Panel("Final Menu", true);
		ui.FinalMenu.AddComponent<FinalMenuScript>().lbl = Label("Winner", ui.FinalMenu, "");
		ui.FinalMenu.SetActive(false);
		// The goal text label has no parent and stays active.
		ui.goalText = Label("Goal Text", null, "GOAL!").gameObject;
		ui.instructions = Panel("Instructions", false, "Instructions Text", "Tap your men's buttons to jump and kick");
	}
}
