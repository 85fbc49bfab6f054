// "Tiny Fighters Main": the fight: four fighters a side, the rules, the HUD, the weather, the teams
// and the arena bounds. A fighter's parts are reached by path, e.g. "P2 Fighter 1/Skeleton/Head".
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Make sets world positions after parenting, so every part below is given the fighter's own x
	/// rather than an offset.
	/// </summary>
	public static void FightingMain() {
		MainCamera().gameObject.AddComponent<SmoothFollow2DC>();
		WeatherManager weather = Weather();
		TeamManagerScript teams = Teams();
		UserInterfaceController ui = Hud();
		Make("Player 1 Buttons", ui.gameObject, "Player 1 Buttons");
		Make("Player 2 Buttons", ui.gameObject, "Player 2 Buttons");

		BloodScript blood = Make<BloodScript>("Blood");
		// The blood particles stop after one second. The object then becomes a prefab that every
		// hit detector and kick receives.
		ParticleSystem bleeding = blood.gameObject.AddComponent<ParticleSystem>();
		bleeding.loop = false;
		bleeding.duration = 1;
		GameObject bloodPrefab = Engine.Prefab(blood.gameObject);
		GameObject shieldPrefab = Make("Shield");
		shieldPrefab.AddComponent<ParticleSystem>();
		Engine.Prefab(shieldPrefab);

		// Each body part gets a Collider and a TFHitDetector holding the blood prefab.
		GameObject Part(string name, GameObject parent, float x, float y) {
			GameObject part = Make(name, parent, null, x, y);
			part.AddComponent<Collider>();
			part.AddComponent<TFHitDetector>().bloodParticleEffect = bloodPrefab;
			return part;
		}
		GameObject[] Legs(GameObject skeleton, float x, string kind) {
			GameObject[] legs = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				// The two legs sit 0.3 either side of the fighter at y -1, named like "Leg 01 -
				// Leg Long Nude". Each fighter gets both a regular and a long set at the same
				// places.
				legs[i] = Part($"Leg 0{i + 1} - {kind}", skeleton, x - 0.3f + 0.6f * i, -1);
				legs[i].AddComponent<TFKick>().bloodParticleEffect = bloodPrefab;
			}
			return legs;
		}
		GameObject Fighter(int team, int number) {
			// For numbers 1 to 4, team 1 stands at x -12, -9, -6, -3 and team 2 at x 6, 9, 12, 15.
			float x = (team == 1 ? -15 : 3) + 3 * number;
			GameObject root = Make($"P{team} Fighter {number}", null, "Player " + team, x, 0);
			MainCharacter3D body = root.AddComponent<MainCharacter3D>();
			GameObject skeleton = Part("Skeleton", root, x, 0);
			body.Skeleton = skeleton.AddComponent<Rigidbody>();
			GameObject head = Part("Head", skeleton, x, 1.5f);
			body.regularLegs = Legs(skeleton, x, "Leg");
			body.longLegs = Legs(skeleton, x, "Leg Long Nude");
			Make<FootballerBaseScript>("Base", skeleton).body = body;
			TFHealthController health = root.AddComponent<TFHealthController>();
			health.healthBar = Make<EnergyBar>("Health Bar", root);
			health.eyes = Make("Eyes", head, null, x, 1.6f);
			health.eyesDead = Make("Dead Eyes", head, null, x, 1.6f);
			// The dead eyes start hidden, at the same place as the live eyes.
			health.eyesDead.SetActive(false);
			health.shieldPrefab = shieldPrefab;
			Kit(root, team, number);
			return root;
		}
		GameObject[] Side(int team) => new[] { Fighter(team, 1), Fighter(team, 2), Fighter(team, 3), Fighter(team, 4) };

		FightingRuleManager rules = Make<FightingRuleManager>("Rules Manager", null, "Rules Manager");
		rules.matchTime = 60;
		rules.player1Players = Side(1);
		rules.player2Players = Side(2);
		rules.scoreBoard = ScoreboardHud();
		rules.weatherManager = weather;
		rules.interfaceController = ui;
		rules.teamManager = teams;
		rules.scoreManagerPrefab = ScoreManagerPrefab();
		rules.fireworkPrefab = FireworkPrefab();

		Make("Bounds", null, null, 0, -12).AddComponent<BoundsScript>();
		// The west bound at x -20 holds a reference to the east bound at x 20.
		Make("West Bound", null, null, -20, 0).AddComponent<WestBoundScript>().eastBound = Make("East Bound", null, null, 20, 0);
	}
}
