/*
 * Runs the Volleyball scene in demo and in one- or two-player games and checks kits, kick-off
 * place, saved settings and weather, goals, pause and quit, and how men jump, right themselves and
 * touch the ground. The constructor clears UIController's statics before starting the scene,
 * because the kick-off place follows them and scores carry across the reload after a goal. Game
 * saves any man count or weather in preferences before sending the Begin message. Helpers look
 * objects up by name on every call, so they reach new instances after a reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VolleyballTests {
	public VolleyballTests() {
		UIController.demoMode = true;
		UIController.gameUnderway = false;
		UIController.leftScore = UIController.rightScore = 0;
		UIController.lastToTouch = null;
		Play.Start("Volleyball");
	}

	static UIController UI => Play.Get<UIController>("UI");
	static GameObject Go(string name) => GameObject.Find(name);
	static MainCharacterScript Man(string name) => Play.Get<MainCharacterScript>(name);
	static Rigidbody2D Body(string name) => Play.Get<Rigidbody2D>(name);
	static bool On(string name) => Go(name).activeInHierarchy;
	static void Do(string command) => Host.Execute(command);
	static string[] Men(string team) => Enumerable.Range(1, 5).Select(i => team + " " + i).ToArray();
	static string[] Shown(string prefix) => Men(prefix).Where(On).ToArray();

	static void Game(int players, int men = 0, string weather = null) {
		if (men > 0) PlayerPrefs.SetInt("Number of Men", men);
		if (weather != null) PlayerPrefs.SetString("Weather", weather);
		Do($"send UI Begin{players}Player");
	}

	[Fact]
	public void IntroIsADemoOfTenCpuMenInTheirKits() {
		Assert.True(On("Intro Panel"));
		Assert.False(On("HUD"));
		Assert.All(Men("Blue").Concat(Men("Red")), m => Assert.True(On(m) && Man(m).isCPU));
		Assert.Equal(UI.redTeamKitColor, Play.Get<SpriteRenderer>("Red 3 Kit").color);
		Assert.Equal(UI.blueTeamKitColor, Play.Get<SpriteRenderer>("Blue 5 Kit").color);
		Assert.Contains(Go("Football").transform.position.x, new[] { -5f, 5f });
		Assert.Equal(UI.time, Time.timeScale);
	}

	[Theory]
	[InlineData(1, null, 5f)]
	[InlineData(2, null, -5f)]
	[InlineData(1, "Team 02", -5f)]
	[InlineData(1, "Team 01", 5f)]
	public void KickOffIsAtARandomSpawnThenAtTheSideThatConceded(int seed, string conceded, float x) {
		UIController.lastToTouch = conceded;
		UIController.leftScore = conceded == null ? 0 : 1;
		Play.Start("Volleyball", seed);
		Assert.Equal(x, Go("Football").transform.position.x);
	}

	[Fact]
	public void SettingsShowAndSaveTheNumberOfMen() {
		Do("send UI LoadSettings");
		Assert.True(On("Settings Panel") && !On("Intro Panel"));
		// The panel's message saves 5, while the UI's SetNumberOfMen 2 sets the static count that
		// the toggles show after Reset.
		Assert.True(Play.Get<UIToggle>("3").value);
		Assert.Equal(3, PlayerPrefs.GetInt("Number of Men"));
		Do("send \"Settings Panel\" SetNumberOfMen 5");
		Assert.Equal(5, PlayerPrefs.GetInt("Number of Men"));
		Do("send UI LoadMainPanel");
		Assert.True(!On("Settings Panel") && On("Intro Panel"));
		Do("send UI SetNumberOfMen 2");
		Assert.Equal(2, UIController.numberOfMen);
		Do("send UI Reset");
		Do("send UI LoadSettings");
		Assert.True(Play.Get<UIToggle>("2").value && !Play.Get<UIToggle>("3").value);
	}

	[Fact]
	public void AGameShowsInstructionsZeroesScoresAndSetsUpTheMen() {
		UIController.leftScore = 3;
		// A left score of 3 shows as "0" on begin; with no count saved, four men a side appear and
		// the human gets blue buttons 1, 2, 3 and 5.
		Game(1);
		Assert.True(On("Instructions") && On("HUD") && !On("Intro Panel"));
		Assert.Equal("0", Play.Get<UILabel>("Left Score").text);
		Assert.Equal(Men("Blue").Take(4), Shown("Blue"));
		Assert.Equal(Men("Red").Take(4), Shown("Red"));
		Assert.True(Man("Red 1").isCPU && !Man("Blue 1").isCPU);
		Assert.Equal(new[] { "Blue Button 1", "Blue Button 2", "Blue Button 3", "Blue Button 5" }, Shown("Blue Button"));
		Assert.Empty(Shown("Red Button"));
		Do("wait 5");
		Assert.False(On("Instructions"));
	}

	[Theory]
	[InlineData(2, 5, "Blue 1,Blue 2,Blue 3,Blue 4,Blue 5", "Red Button 1,Red Button 2,Red Button 3,Red Button 4,Red Button 5", false)]
	[InlineData(2, 1, "Blue 2", "Red Button 1", false)]
	[InlineData(1, 1, "Blue 2", "", true)]
	[InlineData(1, 5, "Blue 1,Blue 2,Blue 3,Blue 4,Blue 5", "", true)]
	public void EachSideGetsItsMenAndEachPersonTheirButtons(int players, int men, string blue, string redButtons, bool redCpu) {
		// A saved 5 shows all five men, 1 only man 2; red gets buttons only with two players and
		// otherwise stays CPU.
		Game(players, men);
		Assert.Equal(blue, string.Join(",", Shown("Blue")));
		Assert.Equal(blue.Replace("Blue", "Red"), string.Join(",", Shown("Red")));
		Assert.Equal(redButtons, string.Join(",", Shown("Red Button")));
		Assert.Equal(men, Shown("Blue Button").Length);
		Assert.All(Shown("Red"), m => Assert.Equal(redCpu, Man(m).isCPU));
	}

	[Theory]
	[InlineData("Wet", "Wet Ground", "Dry Ground", true, false)]
	[InlineData("Dry", "Dry Ground", "Dry Ground", false, false)]
	[InlineData("Snow", "Snow Ground", "Snow Ground", false, true)]
	public void TheSavedWeatherSetsGroundSkyRainAndSnow(string weather, string material, string sprite, bool rain, bool snow) {
		// The saved name sets ground material and sprite, sky colour, the Rain and Snow objects,
		// and a grey cloud only for Wet.
		Game(1, 0, weather);
		Assert.Equal(material, Play.Get<Collider2D>("Ground").sharedMaterial.name);
		Assert.Equal(sprite, Play.Get<SpriteRenderer>("Ground").sprite.name);
		SkyScript sky = Play.Get<SkyScript>("Sky");
		Assert.Equal(rain ? sky.rain : snow ? sky.snow : sky.dry, Play.Get<SpriteRenderer>("Sky").color);
		Assert.Equal(rain, On("Rain"));
		Assert.Equal(snow, On("Snow"));
		Assert.Equal(rain ? Color.grey : Color.white, Play.Get<SpriteRenderer>("Cloud 2").color);
	}

	[Fact]
	public void RandomWeatherPicksEachKind() {
		string[] kinds = Enumerable.Range(1, 12).Select(seed => {
			Play.Start("Volleyball", seed);
			Game(1, 0, "Random");
			return UIController.weather;
		}).Distinct().OrderBy(k => k).ToArray();
		Assert.Equal(new[] { "Dry", "Snow", "Wet" }, kinds);
	}

	[Fact]
	public void AGoalCountsForTheNamedSideAndReloadsASecondLater() {
		Game(1);
		UIController first = UI;
		// A left goal scores for the right, sets the last touch to Team 02 and slows time to 0.2;
		// 5.1 s later a new UIController exists, kick-off is at -5 and the static right score is
		// still 1.
		Do("send \"Left Goal\" OnTriggerEnter2D Football");
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal("1", Play.Get<UILabel>("Right Score").text);
		Assert.Equal("Team 02", UIController.lastToTouch);
		Assert.True(On("Goal Text"));
		Do("wait 5.1");
		Assert.NotSame(first, UI);
		Assert.Equal(-5f, Go("Football").transform.position.x);
		Assert.Equal(UI.time, Time.timeScale);
		Assert.Equal(1, UIController.rightScore);
	}

	[Fact]
	public void GoalsCountOnlyForTheBallOutsideTheDemoAndOncePerKickOff() {
		// In demo a goal changes nothing; in a game a hitbox does not count and a second ball
		// entry in the same kick-off adds nothing, leaving 1-0.
		Do("send \"Right Goal\" OnTriggerEnter2D Football");
		Assert.Equal(UI.time, Time.timeScale);
		Assert.Null(UIController.lastToTouch);
		Game(1);
		Do("send \"Right Goal\" OnTriggerEnter2D \"Blue 1 HitBox\"");
		Do("send \"Right Goal\" OnTriggerEnter2D Football");
		Do("send \"Right Goal\" OnTriggerEnter2D Football");
		Assert.Equal((1, 0), (UIController.leftScore, UIController.rightScore));
		Assert.Equal("Team 01", UIController.lastToTouch);
	}

	[Theory]
	[InlineData("Right Goal", "Red Team Wins!")]
	[InlineData("Left Goal", "Green Team Wins!")]
	public void AtTheTargetTheGameEndsWithTheWinner(string goal, string winner) {
		Game(1);
		// One below the target on both sides, a single goal decides: after 3 s the winner shows, 6
		// s later the final menu.
		UIController.leftScore = UIController.rightScore = UI.scoreTarget - 1;
		Do($"send \"{goal}\" OnTriggerEnter2D Football");
		Do("wait 3");
		Assert.False(UIController.gameUnderway || On("HUD"));
		Assert.Equal(winner, Play.Get<UILabel>("Winner").text);
		Do("wait 6");
		Assert.True(On("Final Menu"));
	}

	[Fact]
	public void PauseStopsTimeUnpauseResumesAndQuitGoesBackToTheIntro() {
		Game(2);
		Do("send UI Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("Pause Menu") && !On("HUD"));
		Do("send UI Unpause");
		Assert.Equal(UI.time, Time.timeScale);
		Assert.True(!On("Pause Menu") && On("HUD"));
		Do("send UI Pause");
		Do("send UI QuitGame");
		Do("wait 0");
		Assert.True(UIController.demoMode && On("Intro Panel") && !On("HUD") && Man("Red 5").isCPU);
		Assert.Equal(UI.time, Time.timeScale);
	}

	[Fact]
	public void AJumpKicksBothLegsAndPushesUpTowardTheBall() {
		Game(1);
		Do("send \"Blue 1\" Jump");
		Assert.All(Go("Blue 1").GetComponentsInChildren<PlayMakerFSM>(), leg => Assert.Equal("KICK", leg.lastEvent));
		Assert.True(Play.Get<AudioSource>("Blue 1").isPlaying);
		Assert.True(Body("Blue 1").velocity.y > 30 && Body("Blue 1").velocity.x < 0);
		Assert.True(Man("Blue 1").jumpDelayed);
	}

	[Fact]
	public void AJumpNeedsGroundAndUprightOrStillnessAndAtMostOneASecond() {
		Game(1);
		MainCharacterScript man = Man("Blue 1");
		man.currentGameType = MainCharacterScript.GameTypes.Volleyball;
		Rigidbody2D body = Body("Blue 1");
		// Zeroing velocity first means the returned y speed comes only from this jump.
		float Jump() {
			body.velocity = new Vector2(0, 0);
			man.Jump();
			return body.velocity.y;
		}
		// The first jump lifts without a leg event, an immediate second gives 0, after 0.9 s it
		// jumps again, grounded it jumps at once, and at 70 degrees it does not.
		Assert.True(Jump() > 0);
		Assert.Null(Go("Blue 1").GetComponentInChildren<PlayMakerFSM>().lastEvent);
		Assert.Equal(0, Jump());
		Do("wait 0.9");
		Assert.True(Jump() > 0);
		man.isGrounded = true;
		Assert.True(Jump() > 0);
		body.rotation = 70;
		Assert.Equal(0, Jump());
	}

	[Fact]
	public void ACpuJumpsMoreOftenNearTheBall() {
		Go("Football").transform.position = Go("Blue 1").transform.position;
		Man("Blue 1").isGrounded = Man("Red 5").isGrounded = true;
		Do("wait 1");
		Assert.True(Body("Blue 1").velocity.y > 10 * Body("Red 5").velocity.y);
	}

	[Fact]
	public void AFallenGroundedManRightsItself() {
		MainCharacterScript man = Man("Red 2");
		Rigidbody2D body = Body("Red 2");
		// A man tilted 90 degrees is not righted while airborne; grounded, he is marked fallen and
		// spun back, and 2.5 s upright clears hasFallen.
		man.isCPU = false;
		body.rotation = 90;
		Do("wait 0.1");
		Assert.Equal(0, body.angularVelocity);
		man.isGrounded = true;
		Do("wait 0.1");
		Assert.True(man.hasFallen && body.angularVelocity < 0);
		body.rotation = 0;
		Do("wait 2.5");
		Assert.False(man.hasFallen);
	}

	[Fact]
	public void HitBoxesGroundAndStickTheirMen() {
		Do("send Ground OnTriggerEnter2D \"Blue 1 HitBox\"");
		Do("send Ground OnTriggerEnter2D Football");
		Assert.True(Man("Blue 1").isGrounded);
		Do("send Ground OnTriggerExit2D \"Blue 1 HitBox\"");
		Assert.False(Man("Blue 1").isGrounded);
		Do("send \"Red 1 HitBox\" OnTriggerStay2D Football");
		Assert.False(Man("Red 1").isStuck);
		Do("send \"Red 1 HitBox\" OnTriggerStay2D \"Red 2 HitBox\"");
		Assert.True(Man("Red 1").isStuck);
		Do("send \"Red 1 HitBox\" OnTriggerExit2D \"Red 2 HitBox\"");
		Assert.False(Man("Red 1").isStuck);
	}

	[Fact]
	public void BallAndPostsSoundOnTouchesAndStarsFillTheUpperSky() {
		// The ball hitting the post first makes no sound; after it touches Red 1 at speed 5,
		// volume is 0.5 and post contacts sound.
		Body("Football").velocity = new Vector2(3, 4);
		Do("send Football OnCollisionEnter2D \"Left Post\"");
		Do("send \"Left Post\" OnCollisionEnter2D \"Red 1\"");
		Assert.False(Play.Get<AudioSource>("Football").isPlaying || Play.Get<AudioSource>("Left Post").isPlaying);
		Do("send Football OnCollisionEnter2D \"Red 1\"");
		Assert.Equal(0.5f, Play.Get<AudioSource>("Football").volume, 3);
		Assert.Equal("Team 02", Play.Get<FootballScript>("Football").lastTouch);
		Do("send \"Left Post\" OnCollisionEnter2D Football");
		Assert.True(Play.Get<AudioSource>("Football").isPlaying && Play.Get<AudioSource>("Left Post").isPlaying);
		Assert.All(Object.FindObjectsOfType<StarScript>(), star => {
			Vector3 v = Camera.main.WorldToViewportPoint(star.transform.position);
			Assert.True(v.x >= 0 && v.x <= 1 && v.y >= 0.4f && v.y <= 1);
			Assert.InRange(star.transform.localScale.x, 0.1f, 0.6f);
		});
	}
}
