/*
 * Plays the jetpack game's title and match scenes through host commands and checks panels, labels,
 * scores, timing and physics. Output runs each command through `Host.Execute` inside `Play.Output`
 * and returns the text produced, which tests search for messages. Run makes the same call and
 * drops the text. Match loads the title under a seed, sends the player count and team size, waits
 * zero seconds for the main scene and returns its Rules Manager. Players are named "Player
 * side-number", e.g. "Player 2-3".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class JetmaniaTests {
	static string Output(params string[] commands) => Play.Output(() => { foreach (string c in commands) Host.Execute(c); });

	static void Run(params string[] commands) => Output(commands);

	/// <summary>
	/// The stub's Find falls back to inactive objects, so a hidden panel reads false here rather
	/// than failing on null. A name that does not exist still throws.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name).activeInHierarchy;

	static string Text(string label) => Play.Get<TMPro.TextMeshPro>(label).text;

	static JetmaniaRuleManager Match(string players, string size, int seed = 1) {
		Play.Start("Jetmania Title", seed);
		Run($"send \"Title Interface\" {players}PlayerSelected", $"send \"Title Interface\" Set{size}", "wait 0");
		return Play.Get<JetmaniaRuleManager>("Rules Manager");
	}

	static void Kill(string player) => Run($"send \"Player {player}\" Damage 100");

	[Fact]
	public void TitleKeepsOnePlayerManagerAndLoadsTheChosenMatch() {
		// `gameId` is cleared first, so the later `NotNull` shows that the title scene set it.
		Advertisement.gameId = null;
		Play.Start("Jetmania Title");
		Run("wait 0", "wait 0");
		Assert.Equal(0.25f, Time.timeScale);
		Assert.NotNull(Advertisement.gameId);
		Run("send \"Title Interface\" OnePlayerSelected");
		Assert.True(Active("Team Selection Panel") && !Active("Player Selection Panel"));
		Run("send \"Title Interface\" LoadHowTo");
		Assert.True(Active("How To Play Panel") && !Active("Team Selection Panel"));
		Run("send \"Title Interface\" HideHowTo");
		Assert.False(Active("How To Play Panel"));
		string shown = Output("send \"Title Interface\" LoadEveryplay", "send \"Title Interface\" LoadFacebook", "send \"Title Interface\" LoadTwitter");
		Assert.Contains("Everyplay: shown", shown);
		Assert.Contains("OpenURL https://www.facebook.com/", shown);
		Assert.Contains("OpenURL https://twitter.com/", shown);
		// Set3vs3 goes through `SendMessage` on the component, not a host command. The loading
		// panel must show before the scene changes two waits later.
		Play.Get<JetmaniaTitleInterfaceManager>("Title Interface").SendMessage("Set3vs3");
		Assert.True(Active("Loading Panel"));
		Run("wait 0", "wait 0");
		Assert.Equal("Jetmania Main", Application.loadedLevelName);
		// Exactly one tagged player manager must survive the switch. It must carry the one player
		// chosen earlier and team size 3, and its `adManager` must be the only Ad Manager.
		JetmaniaPlayerManager manager = Assert.Single(GameObject.FindGameObjectsWithTag("Jetmania Player Manager")).GetComponent<JetmaniaPlayerManager>();
		Assert.Equal((1, 3), (manager.numberofPlayers, manager.teamSize));
		Assert.Equal(manager.adManager, Assert.Single(GameObject.FindGameObjectsWithTag("Ad Manager")));
	}

	[Fact]
	public void MatchSetsUpPlayersCpuConditionsAndOrder() {
		JetmaniaRuleManager rules = Match("One", "2vs2");
		Assert.Equal((1, 2), (rules.numberOfPlayers, rules.teamSize));
		Assert.True(Active("Player 1-2") && Active("Player 2-2 Health"));
		// With teams of 2, the third slots and their health bars stay inactive. So does the second
		// button set in a one-player match.
		Assert.False(Active("Player 1-3") || Active("Player 2-3 Health") || Active("Player 2 Buttons"));
		Assert.True(Active("Player 1 Buttons"));
		Run("send HUD LoadPauseMenu", "send HUD UnpauseMenu");
		Assert.True(Active("Simple HUD 1 Player") && !Active("Pro HUD 1 Player"));
		Assert.True(Play.Get<JetpackMainCharacter2D>("Player 2-1").isCPU);
		Assert.False(Play.Get<JetpackMainCharacter2D>("Player 1-1").isCPU);
		Assert.Equal("CPU", Text("Player 2 Name"));
		// Gravity, speed and weather appear in that order, unlike the fighting game, which lists
		// weather first.
		Assert.Equal($"{Text("Gravity")} - {Text("Speed")} - {Text("Weather")}", Play.Get<UILabel>("Conditions").text);
		Assert.Equal("First to 3 wins!", Play.Get<UILabel>("Start Title").text);
		Assert.True(Active("Score Manager(Clone)"));
		// A sorting order written to `SetOrderInLayer` reaches the Ground `SpriteRenderer` after
		// one zero wait.
		Play.Get<AlviTra.PixelScifiLandscape.Sample.SetOrderInLayer>("Ground").orderInLayer = 4;
		Run("wait 0");
		Assert.Equal(4, Play.Get<SpriteRenderer>("Ground").sortingOrder);
	}

	[Fact]
	public void SetupRollsStormsSpeedsAndGravities() {
		JetmaniaRuleManager rules = Match("Two", "1vs1");
		var storms = new Dictionary<string, int>();
		var gravities = new HashSet<string>();
		int slow = 0;
		for (int seed = 0; seed < 400; seed++) {
			// Reseeding and rerunning the three setup calls on one rules object gives 400
			// independent draws without reloading the match.
			UnityEngine.Random.InitState(seed);
			rules.SetupAsteroids();
			rules.SetupGameSpeed();
			rules.SetupGravity();
			AsteroidManager a = rules.asteroidManager;
			// Adds the spawn count to an active storm, e.g. "Light Asteroid Storm 5". The four-key
			// check therefore needs each storm kind always paired with one count.
			string storm = rules.asteroidSBString + (a.isStormActive ? " " + a.spawnIterations : "");
			storms[storm] = storms.GetValueOrDefault(storm) + 1;
			gravities.Add(Text("Gravity") + " " + Physics2D.gravity.y);
			// Low Speed at 0.65 and Normal Speed at 1 must be the only outcomes.
			if (Text("Speed") == "Low Speed" && Time.timeScale == 0.65f) slow++;
			else Assert.Equal(("Normal Speed", 1f), (Text("Speed"), Time.timeScale));
		}
		Assert.Equal(new[] { "Asteroid Storm 3", "Heavy Asteroid Storm 1", "Light Asteroid Storm 5", "No Asteroids" }, storms.Keys.Order());
		// No Asteroids must come up in 250 to 310 of 400 seeds (62.5 to 77.5 percent), and Low
		// Speed in 30 to 90 (7.5 to 22.5 percent).
		Assert.InRange(storms["No Asteroids"], 250, 310);
		Assert.InRange(slow, 30, 90);
		// Each gravity name must pair with a single y value, since a second value would add a
		// sixth entry.
		Assert.Equal(new[] { "Low Gravity -3.81", "Normal Gravity -9.81", "Reverse Gravity 5.81", "Very Low Gravity -1", "Zero Gravity 0" }, gravities.Order());
	}

	[Fact]
	public void DeathsWinRoundsAndTheMatch() {
		JetmaniaRuleManager rules = Match("Two", "1vs1");
		Kill("2-1");
		Assert.True(Play.Get<JetpackMainCharacter2D>("Player 2-1").isDead);
		Assert.True(Play.Get<AudioSource>("Player 2-1").isPlaying);
		Assert.False(Active("Player 2-1 Health") || Active("Player 1-1 Health"));
		// One death ends a 1vs1 round. The dead player's audio plays, both health bars hide and
		// side 1 scores.
		Assert.True(Active("Death Particles(Clone)") && Active("Goal Panel"));
		Assert.Equal("Player 1 wins the round", Play.Get<UILabel>("Goal Label").text);
		Assert.Equal("1", Text("Player 1 Score"));
		rules.scoreManager.player2Score = 4;
		Run("send \"Rules Manager\" Reset", "wait 0");
		Kill("1-1");
		// With side 2 at 4, its next round win ends the match. The game over panel replaces the
		// goal panel, and 0.8 s later Everyplay has stopped recording.
		Assert.True(Active("Game Over Panel"));
		Assert.False(Active("Goal Panel"));
		Assert.True(Play.Get<MusicManager>("Music Manager").winMusic.isPlaying);
		Assert.Equal("Player 2 wins!!!", Play.Get<UILabel>("Game Over Label").text);
		Run("wait 0.8");
		Assert.False(Everyplay.isRecording);
	}

	[Fact]
	public void RoundGoesOnlyWhenAWholeSideIsDeadAndStartTitleFollowsTheScore() {
		JetmaniaRuleManager rules = Match("Two", "2vs2");
		Kill("1-1");
		// In 2vs2, the first death leaves the round playing. Only the second side-1 death ends it,
		// for a score of (0, 1).
		Assert.Equal(JetmaniaRuleManager.GameState.Playing, rules.currentState);
		Assert.True(Active("Player 1-2 Health"));
		Kill("1-2");
		Assert.Equal((0, 1), (rules.scoreManager.player1Score, rules.scoreManager.player2Score));
		// A tie reads as even, a three-point lead as thrashing, and a lead of two as in the lead.
		foreach (var (p1, p2, title) in new[] { (2, 2, "Both teams are even!"), (3, 0, "Player 1 is thrashing Player 2!"),
				(0, 3, "Player 2 is thrashing Player 1!"), (2, 0, "Player 1 is in the lead!"), (1, 3, "Player 2 is in the lead!") }) {
			(rules.scoreManager.player1Score, rules.scoreManager.player2Score) = (p1, p2);
			Run("send \"Rules Manager\" Reset", "wait 0");
			rules = Play.Get<JetmaniaRuleManager>("Rules Manager");
			Assert.Equal(title, Play.Get<UILabel>("Start Title").text);
		}
	}

	[Fact]
	public void ShieldTakesHitsAndHealthIsCapped() {
		Match("Two", "1vs1");
		TFHealthController health = Play.Get<TFHealthController>("Player 1-1");
		Run("send \"Player 1-1\" ActivateShield", "send \"Player 1-1\" Damage 17.9", "send \"Player 1-1\" Damage 10");
		// The shield takes 17.9 and is left with 2.1. The hit of 10 is then absorbed whole and
		// breaks it, so health stays 100 and `shieldHealth` reads 0.
		Assert.Equal((100, 0), (health.currentHealth, health.shieldHealth));
		Assert.False(health.isShielded);
		Run("send \"Player 1-1\" ActivateShield", "send \"Player 1-1\" Damage 20");
		// A hit of exactly 20 leaves the shield up at 0.
		Assert.True(health.isShielded);
		Run("send \"Player 1-1\" Damage 30", "send \"Player 1-1\" AddHealth 10");
		// The next hit of 30 goes wholly to health, 100 to 70, and adding 10 gives 80 on both
		// health and bar.
		Assert.Equal((80, 80), (health.currentHealth, health.healthBar.valueCurrent));
		Run("send \"Player 1-1\" AddHealth 25");
		// Adding 25 to 80 is capped at 100.
		Assert.Equal(100, health.currentHealth);
	}

	[Fact]
	public void StormDropsAsteroidsWhoseBlastPushesPlayersAway() {
		JetmaniaRuleManager rules = Match("Two", "3vs3");
		rules.asteroidManager.isStormActive = true;
		rules.asteroidManager.spawnIterations = 1;
		Time.timeScale = 1;
		Run("wait 0.9");
		// At `timeScale` 1 with one spawn iteration, there is no asteroid at 0.9 s, but one exists
		// by 1.1 s.
		Assert.Null(GameObject.Find("Asteroid(Clone)"));
		Run("wait 0.2");
		GameObject asteroid = GameObject.Find("Asteroid(Clone)");
		Vector3 view = Camera.main.WorldToViewportPoint(asteroid.transform.position);
		// It appears above the view, right of its left edge, falling diagonally at (-6, -6).
		Assert.True(view.y > 1.29f && view.x > 0.29f);
		Assert.Equal(new Vector2(-6, -6), asteroid.GetComponent<Rigidbody2D>().velocity);
		rules.asteroidManager.isStormActive = false;
		asteroid.transform.position = new Vector3(-8, 5, 0);
		Run("send \"Asteroid(Clone)\" OnCollisionEnter2D Ground");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AsteroidExplosionScript>());
		// Both physics components read false after the impact, as the stub's bool conversion gives
		// for destroyed or missing objects.
		Assert.False(asteroid.GetComponent<Rigidbody2D>() || asteroid.GetComponent<Collider2D>());
		// The push comes from (-8, -1): Player 1-2 at (-8, 0) is 1 away, Player 2-3 at (11, 0) past the range.
		Vector2 near = Play.Get<Rigidbody2D>("Player 1-2").velocity, left = Play.Get<Rigidbody2D>("Player 1-3").velocity;
		// The stub's `AddForce` adds force times the fixed step, so the expected push is 1000 × (1
		// − 1/12) × 0.02 ≈ 18.33. It points straight up, as Player 1-2 stands directly above the
		// blast point.
		Assert.Equal((0, 1000 * (1 - 1 / 12f) * 0.02f), (near.x, near.y));
		Assert.True(left.x < 0 && left.y > 0);
		Assert.Equal(new Vector2(0, 0), Play.Get<Rigidbody2D>("Player 2-3").velocity);
	}

	[Fact]
	public void ClockPausesEndsInADrawAndTheRoundEndMenuWorks() {
		JetmaniaRuleManager rules = Match("Two", "1vs1");
		Time.timeScale = 1;
		Run("wait 2.5");
		// The match clock starts at 60, so after 2.5 s, (int) 2.5 = 2 gives "58 secs".
		Assert.Equal("58 secs", Text("Time Left"));
		Run("send \"Rules Manager\" Pause");
		string paused = Text("Time Left");
		Run("wait 3");
		// While paused, the label must not change over three seconds.
		Assert.Equal(paused, Text("Time Left"));
		Run("send \"Rules Manager\" UnPause", "wait 0.5");
		Assert.Equal($"{60 - (int)Time.timeSinceLevelLoad} secs", Text("Time Left"));
		Run("wait 100");
		Assert.Equal(JetmaniaRuleManager.GameState.Draw, rules.currentState);
		Assert.Equal("Draw", Play.Get<UILabel>("Goal Label").text);
		// The draw's round-end menu offers the replay, which prints that it plays the last
		// recording.
		Assert.Contains("playing the last recording", Output("send \"Rules Manager\" ViewReplay"));
		rules.scoreManager.player1Score = 2;
		Run("send \"Rules Manager\" Reset", "wait 0");
		// Reset keeps the score of 2, while Rematch below clears it.
		Assert.Equal("2", Text("Player 1 Score"));
		Run("send \"Rules Manager\" Rematch", "wait 0");
		Assert.Equal("0", Text("Player 1 Score"));
		GameObject manager = GameObject.FindGameObjectWithTag("Jetmania Player Manager");
		GameObject.Find("Rules Manager").SendMessage("LoadTitleMenu");
		Assert.True(Play.Get<MusicManager>("Music Manager").mainMusic.isPlaying);
		Run("wait 0", "wait 0");
		Assert.Equal("Jetmania Title", Application.loadedLevelName);
		// The title brings back the main music and quarter speed. After two zero waits, a new
		// player manager has replaced the one that was kept.
		Assert.NotEqual(manager, Assert.Single(GameObject.FindGameObjectsWithTag("Jetmania Player Manager")));
		Assert.Equal(0.25f, Time.timeScale);
	}
}
