// What the soccer, fighting and jetpack matches share: the HUD, the scoreboard, the weather, the
// teams' kits and looks, and the score manager, firework and music manager prefabs.
using UnityEngine;

public static partial class Scenes {
	static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel label = Make<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, GameObject parent, bool active) {
		GameObject panel = Make(name, parent);
		panel.SetActive(active);
		return panel;
	}

	/// <summary>The HUD: simple and pro button panels, the intro with its conditions and start
	/// title, the goal, game-over, pause and loading panels.</summary>
	public static UserInterfaceController Hud() {
		UserInterfaceController ui = Make<UserInterfaceController>("HUD");
		GameObject hud = ui.gameObject;
		ui.simpleHUD = Make("Simple HUD", hud);
		ui.proHUD = Make("Pro HUD", hud);
		ui.simpleHUD1Player = Make("Simple HUD 1 Player", hud);
		ui.proHUD1Player = Make("Pro HUD 1 Player", hud);
		ui.introHUD = Make("Intro HUD", hud);
		ui.lblConditions = Label("Conditions", ui.introHUD);
		ui.lblStartTitle = Label("Start Title", ui.introHUD);
		ui.goalPanel = Make("Goal Panel", hud);
		ui.goalBanner = Make<UISprite>("Goal Banner", ui.goalPanel).gameObject;
		ui.lblGoal = Label("Goal Label", ui.goalPanel);
		ui.goalPanel.SetActive(false);
		ui.gameOverPanel = Make("Game Over Panel", hud);
		ui.gameOverBanner = Make<UISprite>("Game Over Banner", ui.gameOverPanel).gameObject;
		ui.lblGameOver = Label("Game Over Label", ui.gameOverPanel);
		ui.gameOverPanel.SetActive(false);
		ui.pauseMenu = Panel("Pause Menu", hud, false);
		ui.loadingPanel = Panel("Loading Panel", hud, false);
		return ui;
	}

	/// <summary>The scoreboard's names, scores, conditions and clock.</summary>
	public static Scoreboard ScoreboardHud() {
		Scoreboard board = Make<Scoreboard>("Scoreboard");
		TMPro.TextMeshPro Text(string name) => Make<TMPro.TextMeshPro>(name, board.gameObject);
		board.lblPlayer1 = Text("Player 1 Name");
		board.lblPlayer2 = Text("Player 2 Name");
		board.lblPlayer1Score = Text("Player 1 Score");
		board.lblPlayer2Score = Text("Player 2 Score");
		board.lblSpeed = Text("Speed");
		board.lblBallType = Text("Ball Type");
		board.lblBallQuantity = Text("Ball Quantity");
		board.lblGravity = Text("Gravity");
		board.lblLegs = Text("Legs");
		board.lblWeather = Text("Weather");
		board.lblTimeLeft = Text("Time Left");
		return board;
	}

	/// <summary>The ground tagged "Ground", three clouds, rain and snow, and the weather manager
	/// with its colours, materials and sprites.</summary>
	public static WeatherManager Weather(float groundY = -7) {
		GameObject ground = Make("Ground", null, "Ground", 0, groundY);
		ground.AddComponent<SpriteRenderer>().sprite = new Sprite();
		ground.AddComponent<Collider2D>();
		for (int i = 0; i < 3; i++) Make("Cloud " + (i + 1), null, "Cloud", -8 + 8 * i, 6).AddComponent<SpriteRenderer>();
		WeatherManager weather = Make<WeatherManager>("Weather Manager");
		weather.groundPlane = ground;
		weather.rainParticles = Panel("Rain", null, false);
		weather.snowParticles = Panel("Snow", null, false);
		weather.rainSkyColor = new Color(0.4f, 0.45f, 0.5f);
		weather.rainCloudColor = new Color(0.5f, 0.5f, 0.55f);
		weather.rainGroundColor = new Color(0.3f, 0.5f, 0.3f);
		weather.snowSkyColor = new Color(0.85f, 0.9f, 1f);
		weather.snowCloudColor = new Color(0.95f, 0.95f, 1f);
		weather.snowGroundColor = new Color(0.95f, 0.95f, 0.95f);
		weather.rainMaterial = new PhysicsMaterial2D { name = "Rain", friction = 0.1f };
		weather.snowMaterial = new PhysicsMaterial2D { name = "Snow", friction = 0 };
		weather.playerMaterial = new PhysicsMaterial2D { name = "Player" };
		weather.dryGroundSprite = new Sprite { name = "Dry Ground" };
		weather.snowGroundSprite = new Sprite { name = "Snow Ground" };
		return weather;
	}

	/// <summary>The team manager: kit colours, and the hair, beards and colours it draws from.</summary>
	public static TeamManagerScript Teams() {
		TeamManagerScript teams = Make<TeamManagerScript>("Team Manager");
		teams.Player1KitColor = new Color(0.9f, 0.2f, 0.2f);
		teams.Player2KitColor = new Color(0.2f, 0.3f, 0.9f);
		teams.HairStyles = new[] { new Sprite { name = "Hair A" }, new Sprite { name = "Hair B" } };
		teams.Beards = new[] { new Sprite { name = "Beard A" }, new Sprite { name = "Beard B" } };
		teams.RandomColors = new[] { new Color(0.2f, 0.1f, 0), new Color(0.9f, 0.8f, 0.3f), new Color(0.5f, 0.5f, 0.5f) };
		return teams;
	}

	/// <summary>A player's customisation: team, number, and the sprites its kit colours.</summary>
	public static CharacterCustomizationManager Kit(GameObject player, int team, int number) {
		CharacterCustomizationManager kit = player.AddComponent<CharacterCustomizationManager>();
		SpriteRenderer Part(string name) => Make<SpriteRenderer>(name, player);
		kit.playerTeam = team == 1 ? CharacterCustomizationManager.Teams.Player1 : CharacterCustomizationManager.Teams.Player2;
		kit.playerNumber = number;
		kit.hairSprite = Part("Hair");
		kit.beardSprite = Part("Beard");
		kit.Shirt = Part("Shirt").gameObject;
		kit.Legs = new[] { Part("Leg Kit 1"), Part("Leg Kit 2") };
		kit.Arms = new[] { Part("Arm Kit 1"), Part("Arm Kit 2") };
		kit.eyeWhite = Part("Eye White");
		kit.eyeColour = Part("Eye Colour");
		return kit;
	}

	/// <summary>The score manager prefab, tagged "Score Manager".</summary>
	public static GameObject ScoreManagerPrefab() => Engine.Prefab(Make<ScoreManager>("Score Manager", null, "Score Manager").gameObject);

	/// <summary>A firework prefab, tagged "Firework": particles that end after two seconds, in one of three colours.</summary>
	public static GameObject FireworkPrefab() {
		FireworkScript firework = Make<FireworkScript>("Firework", null, "Firework");
		firework.possibleColours = new[] { Color.red, Color.blue, Color.white };
		ParticleSystem particles = firework.gameObject.AddComponent<ParticleSystem>();
		particles.loop = false;
		particles.duration = 2;
		firework.gameObject.AddComponent<Renderer>();
		return Engine.Prefab(firework.gameObject);
	}

	/// <summary>The music manager prefab, tagged "Music Manager", with its four sounds.</summary>
	public static GameObject MusicManagerPrefab() {
		MusicManager music = Make<MusicManager>("Music Manager", null, "Music Manager");
		AudioSource Sound(string name) => Make<AudioSource>(name, music.gameObject);
		music.mainMusic = Sound("Main Music");
		music.winMusic = Sound("Win Music");
		music.hitSFX = Sound("Hit SFX");
		music.deathSFX = Sound("Death SFX");
		return Engine.Prefab(music.gameObject);
	}
}
