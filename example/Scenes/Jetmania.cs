// "Jetmania Title" and "Jetmania Main": the jetpack game.
using AlviTra.PixelScifiLandscape.Sample;
using UnityEngine;

public static partial class Scenes {
	/// <summary>The title: player count, team size and how-to panels, and the player manager
	/// prefab with its ad manager prefab.</summary>
	public static void JetmaniaTitle() {
		MainCamera();
		// The ad manager becomes a prefab before the player manager holds it. The player manager
		// is made a prefab only after that field is set, so its prefab carries the reference.
		GameObject ads = Engine.Prefab(Make<JetmaniaAdManager>("Ad Manager", null, "Ad Manager").gameObject);
		JetmaniaPlayerManager players = Make<JetmaniaPlayerManager>("Jetmania Player Manager", null, "Jetmania Player Manager");
		players.adManagerPrefab = ads;
		JetmaniaTitleInterfaceManager title = Make<JetmaniaTitleInterfaceManager>("Title Interface");
		title.jetmaniaPlayerManagerPrefab = Engine.Prefab(players.gameObject);
		// Only the player selection panel starts active.
		title.InitialSelectionPanel = Panel("Player Selection Panel", title.gameObject, true);
		title.TeamSelectionPanel = Panel("Team Selection Panel", title.gameObject, false);
		title.HowToPlayPanel = Panel("How To Play Panel", title.gameObject, false);
		title.LoadingPanel = Panel("Loading Panel", title.gameObject, false);
	}

	/// <summary>The match: three fighters a side ("Player 1-1" … "Player 2-3") with their health
	/// bars, the asteroid storm, the HUD and scoreboard, the music and the rule manager.</summary>
	public static void JetmaniaMain() {
		MainCamera().gameObject.AddComponent<SmoothFollow2DC>();
		GameObject ground = Make("Ground", null, null, 0, -7);
		ground.AddComponent<SpriteRenderer>().sprite = new Sprite();
		ground.AddComponent<Collider2D>();
		ground.AddComponent<SetOrderInLayer>().orderInLayer = -10;
		// A copy of the music manager prefab is placed in the scene under the plain name "Music
		// Manager".
		Object.Instantiate(MusicManagerPrefab()).name = "Music Manager";

		UserInterfaceController ui = Hud();
		// In this scene the button groups go under the simple HUD panel, not under the HUD root.
		Make("Player 1 Buttons", ui.simpleHUD, "Player 1 Buttons");
		Make("Player 2 Buttons", ui.simpleHUD, "Player 2 Buttons");

		// Death particles run once and the shield loops. Both last one second.
		GameObject Particles(string name, bool loop) {
			ParticleSystem particles = Make<ParticleSystem>(name);
			particles.loop = loop;
			particles.duration = 1;
			return Engine.Prefab(particles.gameObject);
		}
		GameObject deathParticles = Particles("Death Particles", false);
		GameObject shield = Particles("Shield", true);
		GameObject Fighter(int team, int number) {
			string name = "Player " + team + "-" + number;
			// Team 1 stands at x -5, -8, -11 and team 2 at x 5, 8, 11.
			GameObject player = Make(name, null, "Player " + team, (team == 1 ? -1 : 1) * (2 + 3 * number), 0);
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<JetpackMainCharacter2D>();
			TFHealthController health = player.AddComponent<TFHealthController>();
			health.currentGameType = Ground3D.Gametype.Jetpack;
			// Health bars are named after their fighter, such as "Player 2-3 Health", and are
			// placed under the HUD rather than the fighter.
			health.healthBar = Make<EnergyBar>(name + " Health", ui.gameObject);
			health.eyes = Make("Eyes", player);
			// The dead eyes are a hidden child of the fighter.
			health.eyesDead = Panel("Dead Eyes", player, false);
			health.deathSound = player.AddComponent<AudioSource>();
			health.deathParticleEffect = deathParticles;
			health.shieldPrefab = shield;
			Kit(player, team, number);
			return player;
		}
		GameObject[] Side(int team) => new[] { Fighter(team, 1), Fighter(team, 2), Fighter(team, 3) };
		GameObject[] side1 = Side(1), side2 = Side(2);
		TeamManagerScript teams = Teams();

		AsteroidScript asteroid = Make<AsteroidScript>("Asteroid");
		asteroid.speed = 6;
		asteroid.gameObject.AddComponent<Rigidbody2D>();
		asteroid.gameObject.AddComponent<Collider2D>();
		asteroid.gameObject.AddComponent<ParticleSystem>();
		AsteroidExplosionScript blast = Make<AsteroidExplosionScript>("Asteroid Blast");
		blast.force = 1000;
		blast.range = 12;
		// The blast becomes a prefab before the asteroid does, so the asteroid prefab holds it.
		// The manager in turn receives the asteroid prefab.
		asteroid.blastPrefab = Engine.Prefab(blast.gameObject);
		AsteroidManager asteroids = Make<AsteroidManager>("Asteroid Manager");
		asteroids.asteroidPrefab = Engine.Prefab(asteroid.gameObject);

		JetmaniaRuleManager rules = Make<JetmaniaRuleManager>("Rules Manager", null, "Rules Manager");
		rules.teamManager = teams;
		rules.matchTime = 60;
		// Two players and a team size of three match the three fighters per side built above.
		rules.numberOfPlayers = 2;
		rules.teamSize = 3;
		rules.player1Players = side1;
		rules.player2Players = side2;
		rules.interfaceController = ui;
		rules.scoreBoard = ScoreboardHud();
		rules.scoreManagerPrefab = ScoreManagerPrefab();
		rules.fireworkPrefab = FireworkPrefab();
		rules.asteroidManager = asteroids;
	}
}
