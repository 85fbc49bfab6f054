/*
 * Plays the soccer title and match scenes through the command host and checks saved options, match
 * setup, ball behaviour, scoring, the clock, pause and weather. Match is the usual entry: it
 * starts the title with a seed, pins ball type, spawn, speed, gravity and weather to fixed values,
 * lets the test override them, starts a one- or two-player game and runs the frame that loads the
 * match. Properties look objects up by name on each access, so after a reload they return the new
 * instances. NextRound runs 0.04 s after a round-ending call so its effects, such as the title
 * load after LoadTitleMenu, have happened before the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static RuleManager;
using GOM = GameOptionsManager;

public class SoccerTests {
	/// <summary>
	/// Each name is a PlayerPrefs key and, with " Label" appended, the title label showing that
	/// option, so one order links saved values to shown text.
	/// </summary>
	static readonly string[] Names = { "Ball Type", "Gravity", "Game Speed", "Weather", "Spawn Type", "Team Size" };
	static void Send(string args) => Host.Execute("send " + args);
	static void ToOptions(string message) => Send("\"Game Options Manager\" " + message);
	static void ToBall(string message) => Send("\"Soccer Ball(Clone)\" " + message);
	static void Goal(string side) => ToBall($"OnTriggerEnter2D \"{side} Goal Trigger\"");
	static GOM Options => Play.Get<GOM>("Game Options Manager");
	static RuleManager Rules => Play.Get<RuleManager>("Rules Manager");
	static BallScript Ball => Play.Get<BallScript>("Soccer Ball(Clone)");
	static MyAdManager Ads => Play.Get<MyAdManager>("Ad Manager(Clone)");
	static MusicManager Music => Play.Get<MusicManager>("Music Manager(Clone)");
	static string Labels() => string.Join(",", Names.Select(n => Play.Get<UILabel>(n + " Label").text));
	static string Text(string name) => Play.Get<TMPro.TextMeshPro>(name).text;
	static string Score(ScoreManager s) => s.player1Score + "-" + s.player2Score;
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
	static bool Toggle(string name) => Play.Get<UIToggle>(name + " Toggle").value;
	static float ViewX(GameObject go) => Camera.main.WorldToViewportPoint(go.transform.position).x;
	static bool[] Active(GameObject[] all) => all.Select(go => go.activeSelf).ToArray();

	/// <summary>
	/// The set callback runs after the fixed values, so its choices win. The extra frame is needed
	/// because starting only shows the loading screen and the match scene becomes the loaded level
	/// on the next frame, as the kick-off test checks.
	/// </summary>
	static RuleManager Match(int players = 2, Action<GOM> set = null, int seed = 1) {
		Play.Start("Pocket Soccer Title", seed);
		GOM o = Options;
		(o.currentBallType, o.currentSpawnType, o.currentGameSpeed) = (BallType.Football, BallSpawnType.Single, GameSpeed.Normal);
		(o.currentGravity, o.currentWeather) = (Gravity.Normal, Weather.Dry);
		set?.Invoke(o);
		ToOptions($"Start{players}Player");
		Engine.Frame();
		return Rules;
	}

	static void NextRound(string method) { Send("\"Rules Manager\" " + method); Engine.Run(0.04f); }

	[Fact]
	public void TitleStartSavesDefaultsAndKeepsOneMusicAndAdManager() {
		UnityAnalytics.projectId = null;
		Play.Start("Pocket Soccer Title");
		// A fresh title saves 4,3,4,3,4,3 under the six keys while its labels read Random for five
		// options and 3 for team size.
		Assert.Equal(new[] { 4, 3, 4, 3, 4, 3 }, Names.Select(PlayerPrefs.GetInt));
		Assert.Equal("Random,Random,Random,Random,Random,3", Labels());
		Assert.True(Music.mainMusic.isPlaying && Toggle("Music") && Toggle("Pro Mode"));
		Assert.True(Ads.currentGameType == GOM.GameType.Soccer && UnityAnalytics.projectId != null);
		// Loading the other game's title must still leave one object tagged Music Manager and one
		// tagged Ad Manager, the latter switched to the fighting game type.
		Application.LoadLevel("Tiny Fighters Title");
		Engine.Run(0.04f);
		Assert.Equal((1, 1), (Count("Music Manager"), Count("Ad Manager")));
		Assert.Equal(GOM.GameType.Fighting, Ads.currentGameType);
	}

	[Fact]
	public void OptionsAreSavedAndShownOnTheNextTitle() {
		Play.Start("Pocket Soccer Title");
		ToOptions("ChangeBallType \"Ball Type Label\"");
		ToOptions("ChangeTeamSize \"Team Size Label\"");
		// Destroying the old options manager first means the reloaded title can only show Soccer
		// and 4 from what was saved.
		GameObject.Destroy(Options.gameObject);
		Application.LoadLevel("Pocket Soccer Title");
		Engine.Run(0.04f);
		Assert.Equal("Soccer,Random,Random,Random,Random,4", Labels());
	}

	[Theory]
	[InlineData("BallType", "Ball Type", "Soccer 0,USA Football 2,Beachball 1,Tennis Ball 3,Random 4")]
	[InlineData("Gravity", "Gravity", "Low 1,Normal 0,High 2,Random 3")]
	[InlineData("GameSpeed", "Game Speed", "Slow 3,Normal 0,Fast 1,Turbo 2,Random 4")]
	[InlineData("Weather", "Weather", "Dry 0,Raining 1,Snowing 2,Random 3")]
	[InlineData("Spawn", "Spawn Type", "Single Spawn 0,Double Spawn 1,Multi Spawn 2,Trickle Spawn 3,Random 4")]
	[InlineData("TeamSize", "Team Size", "4 4,5 5,1 1,2 2,3 3")]
	public void OptionsStepRoundTheirChoicesAndShowAgainWhenSaved(string option, string name, string steps) {
		Play.Start("Pocket Soccer Title");
		UILabel label = Play.Get<UILabel>(name + " Label");
		foreach (string step in steps.Split(',')) {
			// Each step is label text, a space, then the saved number, split at the last space:
			// "USA Football 2" expects preference 2 and label "USA Football". Steps run in order
			// from the defaults, so team size goes 4, 5, then wraps to 1. Blanking the label means
			// only Start's rewrite can make it match.
			int cut = step.LastIndexOf(' ');
			ToOptions($"Change{option} \"{name} Label\"");
			Assert.Equal(int.Parse(step[(cut + 1)..]), PlayerPrefs.GetInt(name));
			label.text = "";
			ToOptions("Start");
			Assert.Equal(step[..cut], label.text);
		}
	}

	[Fact]
	public void TogglesSaveMusicAndProMode() {
		Play.Start("Pocket Soccer Title");
		ToOptions("Start2Player");
		Assert.True(Rules.interfaceController.proHUD.activeSelf);
		Assert.Equal(new[] { true, true, true, false, false }, Active(Rules.player1Buttons));
		Send("\"Rules Manager\" LoadTitleMenu");
		string Saved() => Music.mainMusic.isPlaying + " " + PlayerPrefs.GetInt("Music On") + PlayerPrefs.GetInt("Pro Mode On");
		Host.Execute("set \"Music Toggle\" UIToggle.value false");
		Host.Execute("set \"Pro Mode Toggle\" UIToggle.value false");
		Assert.Equal("False 11", Saved());
		ToOptions("Start");
		Assert.False(Music.mainMusic.isPlaying || Toggle("Music") || Toggle("Pro Mode") || Options.isProMode);
		ToOptions("Start2Player");
		Assert.True(Rules.interfaceController.simpleHUD.activeSelf && !Music.mainMusic.isPlaying);
	}

	[Fact]
	public void StartingDrawsTheKickOffSideAndLoadsTheMatch() {
		Play.Start("Pocket Soccer Title");
		GOM options = Options;
		options.Start1Player();
		Assert.True(GameObject.Find("Loading Screen").activeSelf);
		Engine.Frame();
		Assert.Equal("Pocket Soccer Main", Application.loadedLevelName);
		Assert.Same(options, Options);
		HashSet<int> sides = new HashSet<int> { options.ballSpawnSide };
		// After recording the first draw the loop redraws 20 times; the sorted set must be exactly
		// 1 and 2, so both sides come up and no other value does.
		for (int i = 0; i < 20; i++, options.ChooseRandomBallPossesion()) sides.Add(options.ballSpawnSide);
		Assert.Equal(new[] { 1, 2 }, sides.OrderBy(s => s));
	}

	[Fact]
	public void MatchSetupFollowsTheOptions() {
		RuleManager rules = Match(1, o => {
			(o.isProMode, o.teamSize, o.currentSpawnType) = (true, 2, BallSpawnType.Multi);
			(o.currentGameSpeed, o.currentGravity, o.currentWeather) = (GameSpeed.Fast, Gravity.Low, Weather.Rain);
		});
		UserInterfaceController ui = rules.interfaceController;
		Assert.True(ui.proHUD.activeSelf && !ui.simpleHUD.activeSelf);
		Assert.Equal("CPU", Text("Player 2 Name"));
		Assert.True(Play.Get<MainCharacterScript>("Player 2-5").isCPU);
		Assert.DoesNotContain(true, Active(rules.player2Buttons));
		bool[] firstTwo = { true, true, false, false, false };
		Assert.Equal(firstTwo, Active(rules.player1Players));
		Assert.Equal(firstTwo, Active(rules.player1Buttons));
		// After one more frame a ball sits at each spawn point of the side in possession, in point
		// order, flickering and kinematic.
		Engine.Frame();
		GameObject[] points = rules.currentPlayerPossesion == 1 ? rules.player1SpawnPoints : rules.player2SpawnPoints;
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Football");
		Assert.Equal(points.Select(p => p.transform.position), balls.Select(b => b.transform.position));
		Assert.All(balls, b => Assert.True(b.GetComponent<BallScript>().shouldFlicker && b.GetComponent<Rigidbody2D>().isKinematic));
		// Fast speed and low gravity are expected to give a time scale of 1.75 and a gravity y of
		// -3.81.
		Assert.Equal((1.75f, -3.81f), (Time.timeScale, Physics.gravity.y));
		string[] labels = { "Speed", "Gravity", "Weather", "Ball Type", "Ball Quantity" };
		Assert.Equal("High Speed,Low Gravity,Raining,Soccer Ball,Multi Spawn", string.Join(",", labels.Select(Text)));
		Assert.Equal("Regular Legs - Low Gravity - High Speed", ui.lblConditions.text);
		Assert.Equal("First to 5 wins!", ui.lblStartTitle.text);
	}

	[Theory]
	[InlineData(BallSpawnType.Double, 2, 2)]
	[InlineData(BallSpawnType.Constant, 1, 5)]
	[InlineData(BallSpawnType.Constant, 1, 7)]
	public void BallsSpawnByTypeAndTrickleUpToTheMaximum(BallSpawnType type, int first, int last) {
		// maxBalls is set after the start; Double places two balls at distinct spots and Constant
		// one. After 1.22 s one more exists unless already at the maximum, so Double with 2 stays
		// at min(3, 2) = 2, and ten more seconds fill Constant to 5 or 7.
		Match(2, o => o.currentSpawnType = type).maxBalls = last;
		Assert.Equal(first, GameObject.FindGameObjectsWithTag("Football").Select(b => b.transform.position).Distinct().Count());
		Engine.Run(1.5f / 1.25f + 0.02f);
		Assert.Equal(Math.Min(first + 1, last), Count("Football"));
		Engine.Run(10);
		Assert.Equal(last, Count("Football"));
	}

	[Theory]
	[InlineData(2, 2, "Both teams are even!")]
	[InlineData(0, 3, "Player 2 is thrashing Player 1!")]
	[InlineData(4, 0, "Player 1 is thrashing Player 2!")]
	[InlineData(0, 2, "Player 2 is in the lead!")]
	[InlineData(3, 1, "Player 1 is in the lead!")]
	public void StartTitleFollowsTheScoreKeptAcrossRounds(int p1, int p2, string title) {
		ScoreManager scores = Match().scoreManager;
		(scores.player1Score, scores.player2Score) = (p1, p2);
		NextRound("Reset");
		Assert.Equal(1, Count("Score Manager"));
		Assert.Equal(title, Rules.interfaceController.lblStartTitle.text);
	}

	[Fact]
	public void TeamsAreSizedDressedAndLaidOutFromTheView() {
		// With this key saved, Player 1-1 is expected to have no hair sprite while Player 2-1
		// takes hair and beard colour from the team manager's lists.
		RuleManager rules = Match(2, o => { PlayerPrefs.SetInt("Player11.Length", 1); (o.teamSize, o.isProMode) = (1, false); });
		Assert.Equal(new[] { true, false, false, false, false }, Active(rules.player2Players));
		Assert.DoesNotContain(false, Active(rules.player2Buttons));
		Assert.True(GameObject.Find("Player 2 Button").activeSelf && Text("Player 2 Name") == "Player 2");
		TeamManagerScript teams = rules.teamManager;
		CharacterCustomizationManager saved = Play.Get<CharacterCustomizationManager>("Player 1-1");
		CharacterCustomizationManager other = Play.Get<CharacterCustomizationManager>("Player 2-1");
		Assert.Equal(teams.Player1KitColor, saved.Shirt.GetComponent<SpriteRenderer>().color);
		Assert.Equal(teams.Player2KitColor, other.Legs[1].color);
		Assert.Null(saved.hairSprite.sprite);
		Assert.Contains(other.hairSprite.sprite, teams.HairStyles);
		Assert.Contains(other.beardSprite.color, teams.RandomColors);
		// Players stand at viewport x from 0.45 down in steps of 0.075, player 2 mirrored: at i =
		// 2, 0.3 and 0.7, to three decimals.
		float[] x = { 0.45f, 0.375f, 0.3f, 0.225f, 0.15f };
		for (int i = 0; i < 5; i++) {
			Assert.Equal(x[i], ViewX(rules.player1Players[i]), 3);
			Assert.Equal(1 - x[i], ViewX(rules.player2Players[i]), 3);
		}
		Assert.Equal(0.04f, ViewX(GameObject.Find("Left Goal")), 3);
		Assert.Equal(-0.05f, ViewX(GameObject.Find("East Bounds")), 3);
		Assert.Equal(1f, Camera.main.WorldToViewportPoint(GameObject.Find("Ceiling").transform.position).y, 3);
	}

	[Fact]
	public void BallGoesLiveIsBoostedByPlayersAndRespawnsWhenIdleOrOut() {
		Match();
		BallScript ball = Ball;
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		Engine.Run(2.3f);
		Assert.True(body.isKinematic);
		Engine.Run(0.1f);
		Assert.False(body.isKinematic || ball.shouldFlicker || !ball.GetComponent<Collider2D>().enabled);
		// From speed 5 as (3, 4), a leg, head or player hit leaves speed 7, while the ceiling
		// leaves 5.
		foreach (string part in new[] { "Leg 02 - Leg Long Nude", "Head", "Player 2-1", "Ceiling" }) {
			body.velocity = new Vector2(3, 4);
			ToBall("OnCollisionEnter2D \"" + part + "\"");
			Assert.Equal(part == "Ceiling" ? 5 : 7, body.velocity.magnitude, 3);
		}
		Assert.True(ball.GetComponent<AudioSource>().isPlaying);
		ToBall("OnCollisionExit2D \"Player 2-1 Shirt\"");
		ToBall("OnCollisionExit2D Head");
		Assert.Equal("Player 2-1 Shirt", ball.lastToucher.name);
		// Each call sends one stay message. Moving, 100 calls keep timeGrounded at 0; stopped, 150
		// make the ball flicker, leaving the ground resets both, and 250 return it to its spawn.
		void OnGround(int frames) { for (int i = 0; i < frames; i++) ToBall("OnCollisionStay2D Ground"); }
		OnGround(100);
		Assert.Equal(0, ball.timeGrounded);
		body.velocity = new Vector2(0, 0);
		OnGround(150);
		Assert.True(ball.shouldFlicker);
		ToBall("OnCollisionExit2D Ground");
		Assert.False(ball.shouldFlicker || ball.timeGrounded > 0);
		OnGround(250);
		void AtSpawn() => Assert.Equal(ball.spawnPoint.transform.position, ball.transform.position);
		AtSpawn();
		ball.transform.position = new Vector3(1, 12, 0);
		body.velocity = new Vector2(3, 4);
		ToBall("OnTriggerEnter2D \"Top Bounds\"");
		AtSpawn();
		Assert.Equal(new Vector2(0, 0), body.velocity);
	}

	[Fact]
	public void WhatLeavesSidewaysComesBackOnTheOtherSide() {
		GameObject player = Match().player1Players[0];
		Engine.Frame();
		player.transform.position = new Vector3(20, -5, 0);
		Ball.transform.position = new Vector3(-20, 2, 0);
		Engine.Frame();
		Assert.Equal((0, 1), (Math.Round(ViewX(player), 3), Math.Round(ViewX(Ball.gameObject), 3)));
	}

	[Fact]
	public void GoalScoresAndTheFifthEndsTheGameWithFireworks() {
		RuleManager rules = Match();
		// The second goal does not count: the score is 0-1 to player 2, spawn side 1, time slowed
		// to 0.5, and screen wrap is off for ball and players.
		Goal("Left");
		Goal("Left");
		UserInterfaceController ui = rules.interfaceController;
		Assert.Equal(("0-1", "1", 1, 0.5f), (Score(rules.scoreManager), Text("Player 2 Score"), Options.ballSpawnSide, Time.timeScale));
		Assert.True(ui.goalPanel.activeSelf && rules.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(rules.teamManager.Player2KitColor, ui.goalBanner.GetComponent<UISprite>().color);
		Assert.False(Ball.GetComponent<ScreenWrapScript>().enabled || Play.Get<ScreenWrapScript>("Player 1-5").enabled);
		Engine.Run(1);
		SmoothFollow2DC cam = Camera.main.GetComponent<SmoothFollow2DC>();
		Assert.True(cam.zoomToBall && cam.target == Ball.transform && Camera.main.orthographicSize < 8.7f);
		Assert.Equal(Math.Abs(cam.transform.position.x), cam.transform.position.y, 3);
		// From 4-0 a Right goal gives player 1 the fifth, ends the game and plays the win music.
		rules.scoreManager.player1Score = 4;
		NextRound("Reset");
		Goal("Right");
		Assert.Equal(2, Options.ballSpawnSide);
		Assert.Equal("Player 1 wins!!!", Rules.interfaceController.lblGameOver.text);
		Assert.True(Music.winMusic.isPlaying && !Music.mainMusic.isPlaying);
		GameObject first = null;
		// At most five fireworks exist at any frame; ??= tests the plain reference, so first keeps
		// the earliest one even after it is destroyed.
		for (int i = 0; i < 600; i++, Engine.Frame()) {
			Assert.InRange(Count("Firework"), 0, 5);
			first ??= GameObject.FindGameObjectWithTag("Firework");
		}
		// The cast makes NotNull test the reference, while False uses Unity's bool conversion,
		// false for a destroyed object: the firework existed and is now gone.
		Assert.NotNull((object)first);
		Assert.False(first);
	}

	[Fact]
	public void ClockRunsDownToADrawAndRecordingStops() {
		RuleManager rules = Match();
		Engine.Run(1);
		Assert.Equal("00:59", Text("Time Left"));
		// Zeroing the spawn side shows the draw sets it again; the clock reads 00:01 after 47.5 s
		// and the draw comes 0.6 s later.
		Options.ballSpawnSide = 0;
		Engine.Run(46.5f);
		Assert.Equal("00:01", Text("Time Left"));
		Engine.Run(0.6f);
		Assert.Equal(("Draw", GameState.Draw), (rules.interfaceController.lblGoal.text, rules.currentState));
		Assert.True(rules.interfaceController.goalPanel.activeSelf && Options.ballSpawnSide > 0);
		Engine.Run(1);
		Assert.True(Everyplay.isRecording);
		Engine.Run(0.3f);
		Assert.False(Everyplay.isRecording);
	}

	[Fact]
	public void RematchZeroesScoresAndTitleMenuStartsAfresh() {
		ScoreManager scores = Match().scoreManager;
		Goal("Right");
		Music.PlayWinMusic();
		NextRound("Rematch");
		Assert.True(Score(scores) == "0-0" && Music.mainMusic.isPlaying);
		Goal("Right");
		// With musicOn off, a rematch leaves the main music stopped; the title menu then replaces
		// the options manager and still plays music.
		Options.musicOn = false;
		Music.PlayWinMusic();
		NextRound("Rematch");
		Assert.False(Music.mainMusic.isPlaying);
		Goal("Right");
		GOM options = Options;
		NextRound("LoadTitleMenu");
		Assert.Equal("Pocket Soccer Title", Application.loadedLevelName);
		Assert.True(!options && Options && Music.mainMusic.isPlaying && Score(scores) == "0-0");
	}

	[Fact]
	public void PauseStopsTimeAndHidesTheHudUnpauseRestoresBoth() {
		UserInterfaceController ui = Match(2, o => (o.isProMode, o.currentGameSpeed) = (true, GameSpeed.Slow)).interfaceController;
		Send("HUD LoadPauseMenu");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { true, false, false, false, false }, Active(new[] { ui.pauseMenu, ui.simpleHUD, ui.proHUD, ui.simpleHUD1Player, ui.proHUD1Player }));
		Send("HUD UnpauseMenu");
		Assert.Equal(0.75f, Time.timeScale);
		Assert.Equal(new[] { false, false, true }, Active(new[] { ui.pauseMenu, ui.simpleHUD, ui.proHUD }));
	}

	[Fact]
	public void WeatherSetsFrictionAndRainOrSnowDressTheScene() {
		Match();
		WeatherManager w = Play.Get<WeatherManager>("Weather Manager");
		SpriteRenderer ground = Play.Get<SpriteRenderer>("Ground");
		void Set(string weather) => Send("\"Weather Manager\" Set" + weather);
		// Eight values in a fixed order let one array compare check friction, particles, sky,
		// cloud and ground together.
		object[] Dressing() => new object[] { w.playerMaterial.friction, w.rainParticles.activeSelf, w.snowParticles.activeSelf,
			Camera.main.backgroundColor, Play.Get<SpriteRenderer>("Cloud 3").color, ground.sprite, ground.color, ground.GetComponent<Collider2D>().sharedMaterial };
		Set("Raining");
		Assert.Equal(new object[] { 0.05f, true, false, w.rainSkyColor, w.rainCloudColor, w.dryGroundSprite, w.rainGroundColor, w.rainMaterial }, Dressing());
		Set("Snowing");
		Assert.Equal(new object[] { 0f, false, true, w.snowSkyColor, w.snowCloudColor, w.snowGroundSprite, w.snowGroundColor, w.snowMaterial }, Dressing());
		Set("Dry");
		Assert.Equal(0.4f, w.playerMaterial.friction);
		HashSet<string> atStart = new HashSet<string>();
		for (int seed = 1; seed < 12; seed++) {
			Match(seed: seed);
			atStart.Add(GameObject.Find("Rain").activeSelf + "" + GameObject.Find("Snow").activeSelf);
		}
		Assert.Equal(3, atStart.Count);
	}

	[Fact]
	public void FourthDeathOfASideGivesTheOtherTheRound() {
		RuleManager rules = Match();
		GameObject player = rules.player1Players[0];
		// Three deaths a side leave 0-0; the fourth on side 1 gives player 2 the point.
		for (int i = 0; i < 3; i++) { rules.PlayerDeath(1, player); rules.PlayerDeath(2, player); }
		Assert.Equal("0-0", Score(rules.scoreManager));
		rules.PlayerDeath(1, player);
		Assert.Equal("0-1", Score(rules.scoreManager));
	}
}
