// "Pocket Soccer Main": the soccer match.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the soccer match: the rules, five players and five buttons a side, ball spawns, goals
	/// and bounds.
	/// </summary>
	public static void SoccerMain() {
		MainCamera().gameObject.AddComponent<SmoothFollow2DC>();
		WeatherManager weather = Weather(-7);
		UserInterfaceController ui = Hud();
		// The goal label and the legs label are filled in before play.
		ui.lblGoal.text = "GOAL!";
		Scoreboard board = ScoreboardHud();
		board.lblLegs.text = "Regular Legs";
		TeamManagerScript teams = Teams();

		RuleManager rules = Make<RuleManager>("Rules Manager", null, "Rules Manager");
		rules.gameObject.AddComponent<AudioSource>();
		rules.matchTime = 60;
		rules.maxBalls = 5;
		rules.scoreBoard = board;
		rules.weatherManager = weather;
		rules.interfaceController = ui;
		rules.teamManager = teams;
		rules.scoreManagerPrefab = ScoreManagerPrefab();
		rules.fireworkPrefab = FireworkPrefab();
		// These four ball prefabs are what the rules manager is given to spawn from.
		rules.ballPrefabs = new[] { Ball("Soccer Ball"), Ball("Beachball"), Ball("USA Football"), Ball("Tennis Ball") };

		// Only names starting with "Player 2" get the "Player 2 Buttons" tag; player 1 buttons
		// stay untagged.
		GameObject Button(string name, GameObject hud) => Make(name, hud, name.StartsWith("Player 2") ? "Player 2 Buttons" : null);
		// One button per side goes on the simple HUD, and five per side on the pro HUD below.
		Button("Player 1 Button", ui.simpleHUD);
		Button("Player 2 Button", ui.simpleHUD);
		GameObject[] Five(System.Func<int, GameObject> make) {
			GameObject[] five = new GameObject[5];
			for (int i = 0; i < 5; i++) five[i] = make(i);
			return five;
		}
		rules.player1Buttons = Five(i => Button("Player 1 Button " + (i + 1), ui.proHUD));
		rules.player2Buttons = Five(i => Button("Player 2 Button " + (i + 1), ui.proHUD));
		rules.player1Players = Five(i => Player(1, i + 1));
		rules.player2Players = Five(i => Player(2, i + 1));
		// Spawn points lie at y 4: team 1 at x -4, -6, -8, -10, -12, and team 2 mirrored from 4 to
		// 12.
		rules.player1SpawnPoints = Five(i => Make("Ball Spawn 1-" + (i + 1), null, null, -4 - 2 * i, 4));
		rules.player2SpawnPoints = Five(i => Make("Ball Spawn 2-" + (i + 1), null, null, 4 + 2 * i, 4));

		Transform Bound(string name, float x, float y) {
			GameObject bound = Make(name, null, "Bounds", x, y);
			bound.AddComponent<Collider2D>();
			return bound.transform;
		}
		// Each goal sits at y -5 with a child trigger tagged after its side, such as "Left Goal
		// Trigger".
		Transform Goal(string side, float x) {
			GameObject goal = Make(side + " Goal", null, null, x, -5);
			Make(side + " Goal Trigger", goal, side + " Goal Trigger", x, -5).AddComponent<Collider2D>();
			return goal.transform;
		}
		SceneLayoutController layout = Make<SceneLayoutController>("Scene Layout");
		layout.goal1 = Goal("Left", -14);
		layout.goal2 = Goal("Right", 14);
		layout.topBounds = Bound("Top Bounds", 0, 12);
		layout.eastBounds = Bound("East Bounds", -17, 0);
		layout.westBounds = Bound("West Bounds", 17, 0);
		// The layout receives the same player arrays as the rules manager, not copies.
		layout.player1Players = rules.player1Players;
		layout.player2Players = rules.player2Players;
		Make<BoundsSetupScript>("Ceiling").gameObject.AddComponent<Collider2D>();
	}

	/// <summary>A ball prefab tagged "Football": it flickers 3 s on its spawn point, flickers after
	/// 3 s still on the ground and respawns after 5 s.</summary>
	static GameObject Ball(string name) {
		BallScript ball = Make<BallScript>(name, null, "Football");
		ball.timeBeforeFlicker = 3;
		ball.timeBeforeReset = 5;
		ball.shouldRespawn = true;
		GameObject go = ball.gameObject;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Collider2D>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		// The ball is returned as a prefab, so the rules manager holds prefabs rather than live
		// balls.
		go.AddComponent<ScreenWrapScript>();
		return Engine.Prefab(go);
	}

	/// <summary>Player NUMBER of team TEAM, tagged "Player TEAM": legs with their kick state machines
	/// and long-leg colliders, a head, a kit whose shirt is tagged "Team 0TEAM", screen wrap.</summary>
	static GameObject Player(int team, int number) {
		string name = "Player " + team + "-" + number;
		MainCharacterScript player = Make<MainCharacterScript>(name, null, "Player " + team);
		GameObject go = player.gameObject;
		player.BallMagnetism = 30;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Collider2D>();
		go.AddComponent<AudioSource>();
		// Each of the two legs, "Leg 01" and "Leg 02", carries a PlayMakerFSM and a child collider
		// named for the long leg.
		for (int leg = 1; leg <= 2; leg++) {
			GameObject hip = Make("Leg 0" + leg, go);
			hip.AddComponent<PlayMakerFSM>();
			Make<Collider2D>("Leg 0" + leg + " - Leg Long Nude", hip);
		}
		Make<Collider2D>("Head", go);
		// The kit's shirt is renamed after the player, such as "Player 2-3 Shirt", and given a
		// collider.
		GameObject shirt = Kit(go, team, number).Shirt;
		shirt.name = name + " Shirt";
		shirt.tag = "Team 0" + team;
		shirt.AddComponent<Collider2D>();
		go.AddComponent<ScreenWrapScript>();
		return go;
	}
}
