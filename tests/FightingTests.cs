/*
 * Drives the fighting game's scenes through text commands and checks the components, labels and
 * scores that result. Run hands a line to `Host.Execute`, and Send prefixes it with "send", naming
 * a target object or path, a message and an optional argument. `Play.Get` fetches a component by
 * object name. Every test except `ConditionsAreDrawnWithTheirEffects` begins with Fight. Fight
 * loads the title under a seed, sets the pro toggle, starts a one- or two-player match and waits
 * zero seconds, so the main scene is loaded before any assertion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightingTests {
	static void Run(string line) => Host.Execute(line);
	static void Send(string line) => Host.Execute("send " + line);
	static TFHealthController Health(string fighter) => Play.Get<TFHealthController>(fighter);
	static MainCharacter3D Fighter(string fighter) => Play.Get<MainCharacter3D>(fighter);
	static FightingRuleManager Rules => Play.Get<FightingRuleManager>("Rules Manager");
	static string Text(string label) => Play.Get<UILabel>(label).text;
	static string Board(string label) => Play.Get<TMPro.TextMeshPro>(label).text;
	/// <summary>
	/// Uses the "A/B" path form of `GameObject.Find`, so this gives null when the fighter has no
	/// child named Skeleton.
	/// </summary>
	static GameObject Skeleton(string fighter) => GameObject.Find(fighter + "/Skeleton");
	/// <summary>
	/// Counts `BloodScript` components on active objects of the loaded scene. Blood whose object is
	/// destroyed or deactivated drops out of the count.
	/// </summary>
	static int Blood => Object.FindObjectsOfType<BloodScript>().Length;

	static void Fight(int players, int seed = 1, bool pro = false) {
		Play.Start("Tiny Fighters Title", seed);
		Run($"set \"Pro Mode Toggle\" UIToggle.value {pro}");
		Send($"\"Game Options Manager\" Start{players}Player");
		Run("wait 0");
	}

	/// <summary>
	/// Fighters die in order 1 to 4, so fighter 4 is always the last.
	/// `FourthDeathWinsTheRoundAndTheFifthRoundTheGame` relies on that for the camera target.
	/// </summary>
	static void KillSide(int side) {
		for (int i = 1; i <= 4; i++) Send($"\"P{side} Fighter {i}\" Damage 100");
	}

	/// <summary>
	/// The zero wait lets the reset take effect before labels such as Start Title are read.
	/// </summary>
	static void NextRound() {
		Send("\"Rules Manager\" Reset");
		Run("wait 0");
	}

	[Fact]
	public void TitleStartsTheFightForOneOrTwoPlayers() {
		// Each pass calls Fight again, which reloads the title, so the two-player run starts
		// fresh.
		for (int players = 1; players <= 2; players++) {
			Fight(players);
			Assert.Equal("Tiny Fighters Main", Application.loadedLevelName);
			Assert.Equal(players, Rules.numberOfPlayers);
		}
	}

	[Fact]
	public void FightSetupReadsTheOptionsAndLabelsTheConditions() {
		Fight(1, 3, true);
		Assert.True(Rules.proMode && GameObject.Find("Pro HUD").activeSelf && !GameObject.Find("Simple HUD").activeSelf);
		Assert.False(GameObject.Find("Player 2 Buttons").activeSelf);
		Assert.True(GameObject.Find("Player 1 Buttons").activeSelf);
		Assert.All(Rules.player2Players, p => Assert.True(p.GetComponent<MainCharacter3D>().isCPU));
		Assert.All(Rules.player1Players, p => Assert.False(p.GetComponent<MainCharacter3D>().isCPU));
		Assert.Equal("CPU", Board("Player 2 Name"));
		Assert.All(Rules.player1Players.Concat(Rules.player2Players), p => {
			MainCharacter3D m = p.GetComponent<MainCharacter3D>();
			Assert.True(m.regularLegs.All(l => l.activeSelf) && m.longLegs.All(l => !l.activeSelf));
		});
		Assert.Equal("Regular Legs", Board("Legs"));
		Assert.Equal($"{Board("Weather")} - {Board("Gravity")} - {Board("Speed")}", Text("Conditions"));
		Assert.Equal("First to 5 wins!", Text("Start Title"));
		ScoreManager scores = Rules.scoreManager;
		NextRound();
		// The score manager must be the very same object after a round reset, so scores carry over
		// between rounds.
		Assert.Same(scores, Rules.scoreManager);
	}

	[Fact]
	public void ConditionsAreDrawnWithTheirEffects() {
		var speeds = new Dictionary<string, float> { ["Normal Speed"] = 1.25f, ["Low Speed"] = 0.75f, ["High Speed"] = 1.75f, ["Turbo Speed"] = 2.25f };
		var gravities = new Dictionary<string, float> { ["Normal Gravity"] = -9.81f, ["Low Gravity"] = -3.81f, ["High Gravity"] = -13.81f };
		var seen = new HashSet<string>();
		int normal = 0;
		for (int seed = 1; seed <= 60; seed++) {
			// Starts the main scene directly under each seed, so the conditions are drawn without
			// going through the title.
			Play.Start("Tiny Fighters Main", seed);
			string speed = Board("Speed"), gravity = Board("Gravity"), weather = Board("Weather");
			seen.UnionWith(new[] { speed, gravity, weather });
			if (speed == "Normal Speed") normal++;
			Assert.Equal(speeds[speed], Time.timeScale);
			Assert.Equal(gravities[gravity], Physics.gravity.y);
			// Only High Gravity gives the fighters a spring strength of 30; any other gravity must
			// leave it at 0.
			Assert.All(Rules.player1Players.Concat(Rules.player2Players), p =>
				Assert.Equal(gravity == "High Gravity" ? 30 : 0, p.GetComponent<MainCharacter3D>().springStrength));
			// Dry weather is not checked. Snowing must show snow without rain, and the third
			// weather name must not show that pair.
			if (weather != "Dry") Assert.Equal(weather == "Snowing", GameObject.Find("Snow").activeSelf && !GameObject.Find("Rain").activeSelf);
		}
		// Speed, gravity and weather names share one set. So all ten names must appear over 60
		// seeds: four speeds, three gravities and three weathers.
		Assert.Equal(speeds.Count + gravities.Count + 3, seen.Count);
		// Normal Speed must come up in 36 to 54 of the 60 seeds, 60 to 90 percent.
		Assert.InRange(normal, 36, 54);
	}

	[Fact]
	public void StartTitleFollowsTheScore() {
		Fight(2);
		var titles = new Dictionary<(int, int), string> {
			[(1, 1)] = "Both teams are even!", [(0, 3)] = "Player 2 is thrashing Player 1!",
			[(3, 0)] = "Player 1 is thrashing Player 2!", [(2, 1)] = "Player 1 is in the lead!",
			[(0, 2)] = "Player 2 is in the lead!", [(1, 3)] = "Player 2 is in the lead!",
		};
		// A tie reads as even, a three-point lead as thrashing, and a lead of one or two as in the
		// lead.
		foreach (var (score, title) in titles) {
			(Rules.scoreManager.player1Score, Rules.scoreManager.player2Score) = score;
			NextRound();
			Assert.Equal(title, Text("Start Title"));
		}
	}

	[Fact]
	public void LegsHurtOpponentsAndFastCollisionsHurtBothSides() {
		Fight(2);
		Send("\"P2 Fighter 1/Skeleton/Head\" OnCollisionEnter \"P1 Fighter 1/Skeleton/Leg 02 - Leg\"");
		// A kicking leg on the head costs 5 health, 100 to 95, and leaves one blood object. That
		// blood is gone again two seconds later.
		Assert.Equal(95, Health("P2 Fighter 1").currentHealth);
		Assert.Equal(1, Blood);
		Run("wait 2");
		Assert.Equal(0, Blood);
		Skeleton("P1 Fighter 2").GetComponent<Rigidbody>().velocity = new Vector3(8.5f, 0, 0);
		Skeleton("P2 Fighter 2").GetComponent<Rigidbody>().velocity = new Vector3(0, -3, 0);
		Send("\"P2 Fighter 2/Skeleton\" OnCollisionEnter \"P1 Fighter 2/Skeleton\"");
		// The bodies move at 8.5 along x (P1) and 3 downward (P2). Both sides lose health: P2's
		// fighter drops to 92 and P1's to 97.
		Assert.Equal(92, Health("P2 Fighter 2").currentHealth);
		Assert.Equal(97, Health("P1 Fighter 2").currentHealth);
		Rigidbody body = Skeleton("P1 Fighter 3").GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 2, 0);
		Send("\"P2 Fighter 3/Skeleton/Leg 02 - Leg\" OnCollisionEnter \"P1 Fighter 3/Skeleton\"");
		// A leg striking an enemy body pushes it up and does no damage. The stub's `AddForce` adds
		// force times the fixed step, so 5700 over 0.02 s lifts the speed from 2 to 116.
		Assert.Equal(2 + 5700 * 0.02f, body.velocity.y, 3);
		Assert.Equal(100, Health("P1 Fighter 3").currentHealth);
		Assert.Equal(2, Blood);
	}

	[Fact]
	public void OnlyOpposingLiveFightersAndTheKickingLegCount() {
		Fight(2);
		Send("\"P2 Fighter 1/Skeleton\" OnCollisionEnter \"P1 Fighter 1/Skeleton/Leg 02 - Leg Long Nude\"");
		// The long leg variant counts as a kicking leg.
		Assert.Equal(95, Health("P2 Fighter 1").currentHealth);
		Send("\"P2 Fighter 1/Skeleton\" OnCollisionEnter \"P1 Fighter 1/Skeleton/Leg 01 - Leg\"");
		Send("\"P2 Fighter 1/Skeleton\" OnCollisionEnter \"P2 Fighter 2/Skeleton/Leg 02 - Leg\"");
		// Leg 01 and a teammate's leg do no damage, so health stays 95.
		Assert.Equal(95, Health("P2 Fighter 1").currentHealth);
		Skeleton("P1 Fighter 2").GetComponent<Rigidbody>().velocity = new Vector3(6, 0, 0);
		Send("\"P2 Fighter 2/Skeleton\" OnCollisionEnter \"P1 Fighter 2/Skeleton\"");
		// A body speed of 6 against an opponent at rest does no damage, unlike the 8.5 in the
		// previous test.
		Assert.Equal(100, Health("P2 Fighter 2").currentHealth);
		Send("\"P2 Fighter 3\" Damage 100");
		Send("\"P2 Fighter 3/Skeleton\" OnCollisionEnter \"P1 Fighter 1/Skeleton/Leg 02 - Leg\"");
		Send("\"P1 Fighter 1/Skeleton\" OnCollisionEnter \"P2 Fighter 3/Skeleton/Leg 02 - Leg\"");
		// Hits to or from a dead fighter change no health and add no blood. Blood stays at the one
		// object from the first hit.
		Assert.Equal(0, Health("P2 Fighter 3").currentHealth);
		Assert.Equal(100, Health("P1 Fighter 1").currentHealth);
		Assert.Equal(1, Blood);
		Rigidbody mate = Skeleton("P2 Fighter 4").GetComponent<Rigidbody>();
		mate.velocity = new Vector3(1, 0, 0);
		Send("\"P2 Fighter 1/Skeleton/Leg 02 - Leg\" OnCollisionEnter \"P2 Fighter 4/Skeleton\"");
		// A leg hitting its own teammate gives no push, so the mate keeps its x speed of 1.
		Assert.Equal(1, mate.velocity.x);
	}

	[Fact]
	public void ShieldHealthAndDeath() {
		Fight(2);
		TFHealthController health = Health("P2 Fighter 1");
		Send("\"P2 Fighter 1\" ActivateShield");
		Send("\"P2 Fighter 1\" Damage 15");
		Send("\"P2 Fighter 1\" Damage 5");
		// With the shield at 20, the hits of 15 and 5 bring it to exactly 0, yet it still counts
		// as up.
		Assert.True(health.isShielded);
		Send("\"P2 Fighter 1\" Damage 7");
		Assert.False(health.isShielded || health.shield.GetComponent<ParticleSystem>().IsAlive());
		// The next hit of 7 drops the shield and its particles. It then lands wholly on health,
		// 100 to 93.
		Assert.Equal(93, health.currentHealth);
		Send("\"P2 Fighter 1\" AddHealth 50");
		// Health is capped, so 93 + 50 shows as 100 on the bar.
		Assert.Equal(100, health.healthBar.valueCurrent);
		Send("\"P2 Fighter 1\" Damage 100");
		Assert.True(Fighter("P2 Fighter 1").isDead && health.eyesDead.activeSelf && !health.eyes.activeSelf);
		// A dead fighter and its skeleton parts move to layer 26, while the eyes object stays on
		// layer 0.
		Assert.Equal(26, GameObject.Find("P2 Fighter 1").layer);
		Assert.Equal(26, GameObject.Find("P2 Fighter 1/Skeleton/Head").layer);
		Assert.Equal(0, health.eyes.layer);
		Assert.Equal(1, Rules.player2Deaths);
	}

	[Fact]
	public void ShieldTakesWholeHitsAndRechargesInPlace() {
		Fight(2);
		TFHealthController health = Health("P1 Fighter 1");
		Send("\"P1 Fighter 1\" ActivateShield");
		GameObject shield = health.shield;
		Send("\"P1 Fighter 1\" Damage 10");
		Send("\"P1 Fighter 1\" ActivateShield");
		// Activating while shielded keeps the same shield object and refills it to 20 after the
		// hit of 10.
		Assert.Same(shield, health.shield);
		Assert.Equal(20, health.shieldHealth);
		Send("\"P1 Fighter 1\" Damage 25");
		Assert.False(health.isShielded);
		// A hit of 25 against the 20 left is absorbed whole and breaks the shield. So health stays
		// 100, and only the next hit of 4 reaches it.
		Assert.Equal(100, health.currentHealth);
		Send("\"P1 Fighter 1\" Damage 4");
		Assert.Equal(96, health.currentHealth);
	}

	[Fact]
	public void FourthDeathWinsTheRoundAndTheFifthRoundTheGame() {
		Fight(1);
		KillSide(1);
		Assert.Equal("CPU wins the round", Text("Goal Label"));
		Assert.Equal(Rules.teamManager.Player2KitColor, Play.Get<UISprite>("Goal Banner").color);
		// In a one-player match side 2 is the CPU. Its round win takes its kit colour and leaves
		// the camera on the last fighter killed.
		Assert.Equal(Skeleton("P1 Fighter 4").transform, Play.Get<SmoothFollow2DC>("Main Camera").target);
		Assert.Equal("1", Board("Player 2 Score"));
		// At 4 points, side 2's next round win is its fifth, which ends the game.
		Rules.scoreManager.player2Score = 4;
		NextRound();
		KillSide(1);
		Assert.True(GameObject.Find("Game Over Panel").activeSelf);
		Assert.Equal("CPU wins!!!", Text("Game Over Label"));
		MusicManager music = Play.Get<MusicManager>("Music Manager(Clone)");
		Assert.True(music.winMusic.isPlaying && !music.mainMusic.isPlaying);
		Run("wait 3");
		// Three seconds after the game ends, one to five Firework-tagged objects must be active.
		Assert.InRange(GameObject.FindGameObjectsWithTag("Firework").Length, 1, 5);
	}

	[Fact]
	public void RoundNeedsFourDeathsOfOneSide() {
		Fight(2);
		for (int i = 1; i <= 3; i++) Send($"\"P2 Fighter {i}\" Damage 100");
		KillSide(1);
		Assert.Equal("Player 2 wins the round", Text("Goal Label"));
		// Three side-2 deaths do not decide the round. A side-2 death after side 1 has lost gives
		// side 1 no point.
		Send("\"P2 Fighter 4\" Damage 100");
		Assert.Equal("0", Board("Player 1 Score"));
		Assert.Equal(Rules.teamManager.Player2KitColor, Play.Get<UISprite>("Game Over Banner").color);
	}

	[Fact]
	public void ClockRunsOutIntoADrawAndTheMenusLoadTheirScenes() {
		Fight(2);
		Rules.matchTime = 5;
		Run("wait 2");
		// With the clock cut to 5 s, the label is 5 minus whole seconds since load. For example,
		// 3.6 s gives (int) 3, so the label reads "2 secs".
		Assert.Equal($"{5 - (int)Time.timeSinceLevelLoad} secs", Board("Time Left"));
		Engine.Run(5 / Time.timeScale);
		Assert.Equal("Draw", Text("Goal Label"));
		Assert.Equal(FightingRuleManager.GameState.Draw, Rules.currentState);
		Rules.scoreManager.player1Score = 2;
		MusicManager music = Play.Get<MusicManager>("Music Manager(Clone)");
		music.PlayWinMusic();
		// Rematch must clear the score of 2 set above and bring back the main music after the win
		// music.
		Send("\"Rules Manager\" Rematch");
		Run("wait 0");
		Assert.Equal("0", Board("Player 1 Score"));
		Assert.True(music.mainMusic.isPlaying);
		GameOptionsManager options = Rules.gameOptionsManager;
		Send("\"Rules Manager\" LoadTitleMenu");
		Assert.Equal("Tiny Fighters Title", Application.loadedLevelName);
		// Reads false because the stub's bool conversion gives false for an object destroyed by
		// the scene change.
		Assert.False(options);
	}

	[Fact]
	public void BoundsMovePlayerOneFightersOnly() {
		Fight(2);
		Send("\"West Bound\" OnTriggerEnter \"P1 Fighter 1/Skeleton/Head\"");
		Assert.Equal(new Vector3(20, 0, 0), Skeleton("P1 Fighter 1").transform.position);
		Send("Bounds OnTriggerEnter \"P1 Fighter 1/Skeleton/Leg 01 - Leg\"");
		Assert.Equal(Vector3.zero, Skeleton("P1 Fighter 1").transform.position);
		Send("Bounds OnTriggerEnter \"P2 Fighter 1/Skeleton\"");
		Send("\"West Bound\" OnTriggerEnter \"P2 Fighter 1/Skeleton\"");
		// West Bound sends P1's skeleton to (20, 0, 0) and Bounds returns it to the origin. P2's
		// skeleton ends at (6, 0, 0) after the same two triggers.
		Assert.Equal(new Vector3(6, 0, 0), Skeleton("P2 Fighter 1").transform.position);
	}
}
