/*
 * Drives the wrestling scene through public fields, direct method calls and sent messages, and
 * checks the demo, the three game modes, scoring, end screens, pausing, wrestler controls, and the
 * looks and layout of the ring. Most tests start through Mode, which loads the main scene, seeds
 * both stored top scores and sends a begin message, so each test sees a freshly reloaded scene of
 * the chosen type with props off. Time moves through Wait or single frames. Game is looked up
 * again after any reload, because the controller instance changes, as the Continue and GameOver
 * tests show.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using G = WrestlingGameControllerScript;
using T = WrestlingGameControllerScript.WrestlingGameType;

public class WrestlingTests {
	/// <summary>
	/// Both constants end in a space so a message name can be appended directly, and the quotes
	/// keep names with spaces together as one target in the sent line.
	/// </summary>
	const string C = "\"Wrestling Game Controller\" ", P1 = "\"Player 1\" ";
	/// <summary>
	/// Looked up on every read, so after a scene reload it returns the new controller rather than
	/// the one a test held before.
	/// </summary>
	static G Game => Play.Get<G>("Wrestling Game Controller");
	static void Send(string line) => Host.Execute("send " + line);
	/// <summary>
	/// The extra frame after running t seconds lets per-frame updates act on the advanced time
	/// before a test asserts.
	/// </summary>
	static void Wait(float t) { Engine.Run(t); Engine.Frame(); }
	static bool On(string name) => GameObject.Find(name).activeInHierarchy;
	/// <summary>
	/// A bare object tagged CPU. PlayerScored counts it, while an untagged Chair scores nothing, as
	/// the COOP test shows.
	/// </summary>
	static GameObject Cpu() => new GameObject("CPU") { tag = "CPU" };
	static WrestlingMainChar2D W1 => Play.Get<WrestlingMainChar2D>("Player 1");
	static int Cpus => GameObject.FindGameObjectsWithTag("CPU").Length;

	// The demo, then a mode's button, then the first frame of the reloaded scene.
	static G Mode(string begin, int topSP = 0, int topCOOP = 0) {
		Play.Start("Wrestling Main");
		Engine.Frame();
		// The tops are written after the demo's first frame and before the begin message, so the
		// reloaded mode reads them: Mode(begin, 7, 9) gives a single-player top of 7 and a COOP
		// top of 9.
		PlayerPrefs.SetInt("Top Score SP", topSP);
		PlayerPrefs.SetInt("Top Score COOP", topCOOP);
		Send(C + begin);
		Engine.Frame();
		// With props off, SpawnWrestler yields only CPU wrestlers until a test turns props back
		// on.
		Game.isPropsOn = false;
		return Game;
	}

	[Fact]
	public void StartPlaysTheDemoWithBothWrestlers() {
		Play.Start("Wrestling Main");
		G g = Game;
		Assert.True(Advertisement.IsReady() && g.thisMusicManager.mainMusic.isPlaying && On("Player 1") && On("Player 2") && On("Demo HUD"));
		Assert.False(On("Player 2 Scoreboard") || On("Intro Panel"));
		// Held across the reload to show that the same global object survives the mode change.
		GlobalScript global = g.globalConstants;
		Engine.Frame();
		Send(C + "BeginCOOP");
		Engine.Frame();
		Assert.Same(global, Game.globalConstants);
		Assert.Equal(T.TwoPlayerCOOP, Game.currentGameType);
	}

	[Theory]
	[InlineData("BeginSinglePlayer", T.SinglePlayer, "Top Score", "7")]
	[InlineData("BeginCOOP", T.TwoPlayerCOOP, "Top COOP Score", "9")]
	[InlineData("BeginVS", T.TwoPlayerVS, "First to", "3")]
	public void ModesReloadWithTheirIntroAndScoreboards(string begin, T type, string description, string top) {
		// Distinct tops of 7 and 9 show which stored score each mode reads, while VS shows its
		// target of 3 instead.
		G g = Mode(begin, 7, 9);
		Assert.Equal(type, g.currentGameType);
		Assert.True(On("Intro Panel") && !On("Demo HUD") && g.btnViewReplay.activeSelf && Everyplay.isRecording);
		Assert.Equal(description, g.tmLblTopScrDescription.text);
		Assert.Equal(top, g.tmLblTopScr.text);
		// Only VS has a second scoreboard. COOP shares one score on the Player 1 board, relabelled
		// COOP Score.
		Assert.Equal(type == T.TwoPlayerVS, On("Player 2 Scoreboard"));
		Assert.Equal(type != T.SinglePlayer, On("Player 2"));
		Assert.Equal(type == T.TwoPlayerCOOP ? "COOP Score" : "Player 1", g.tmLblScrP1Description.text);
	}

	[Fact]
	public void BeginTitleStopsRecordingAndSetsTimeBack() {
		Mode("BeginSinglePlayer");
		// Pausing first shows that BeginTitle puts timeScale back to 1 even from a paused game.
		Send(C + "PauseGame");
		Send(C + "BeginTitle");
		Engine.Frame();
		Assert.True(Time.timeScale == 1 && !Everyplay.isRecording && Game.currentGameType == T.Demo);
	}

	[Fact]
	public void MatchShowsTheHudThenDropsCpusAndSinksTheRing() {
		G g = Mode("BeginSinglePlayer");
		// At 4.3 s the HUD is still hidden. At 7.4 s it is up with no CPU yet, and 0.2 s later the
		// first CPU has arrived.
		Wait(4.3f);
		Assert.False(On("Single Player HUD"));
		Wait(3.1f);
		Assert.True(On("Single Player HUD") && Cpus == 0);
		Wait(0.2f);
		GameObject cpu = GameObject.FindGameObjectWithTag("CPU");
		Assert.InRange(cpu.transform.localScale.x, 1.25f, 2.25f);
		// A CPU appears at height 17.52, with x within 9.35 of centre and a scale between 1.25 and
		// 2.25.
		Assert.Equal(17.52f, cpu.transform.position.y, 2);
		Assert.InRange(cpu.transform.position.x, -9.35f, 9.35f);
		float y = g.wrestlingRing.transform.position.y;
		while (g.matchTime < 19.9f) Engine.Frame();
		Assert.Equal(y, g.wrestlingRing.transform.position.y);
		Wait(0.5f);
		Assert.True(g.wrestlingRing.transform.position.y < y);
	}

	[Fact]
	public void PropsComeOneTimeInTenOnlyWhenOnAndNoCpuInVs() {
		G g = Mode("BeginVS");
		Wait(9f);
		// Exactly 100 CPUs after 100 calls shows that the 9 s wait in VS spawned none on its own.
		for (int i = 0; i < 100; i++) g.SpawnWrestler();
		Assert.Equal(100, Cpus);
		g.isPropsOn = true;
		for (int i = 0; i < 300; i++) g.SpawnWrestler();
		// 400 - Cpus counts the spawns that were not CPUs. One in ten of 300 would be 30, and the
		// range of 15 to 45 allows for chance.
		Assert.InRange(400 - Cpus, 15, 45);
	}

	[Fact]
	public void RingOutScoresCpusAndEndsTheSingleGame() {
		G g = Mode("BeginSinglePlayer");
		g.SpawnWrestler();
		Engine.Frame();
		// A CPU arm crossing a bound removes that CPU and scores one for Player 1, which also
		// becomes the new single-player top over the seeded 0.
		Send("\"Bounds Left\" OnTriggerEnter2D \"CPU Arm 1\"");
		Assert.True(Cpus == 0 && g.thisMusicManager.deathSFX.isPlaying);
		Assert.True(g.tmLblScrP1.text == "1" && PlayerPrefs.GetInt("Top Score SP") == 1);
		// Play.Output captures what the sent message prints, so the test can check that this
		// game's end screen showed no ad.
		string shown = Play.Output(() => Send("\"Bounds Right\" OnTriggerEnter2D \"P1 Head\""));
		Assert.Null(GameObject.Find("Player 1"));
		Assert.True(On("End Screen") && On("High Score Text") && g.thisMusicManager.winMusic.isPlaying);
		Assert.Equal("You scored 1!", g.lblFinalScore.text);
		Assert.DoesNotContain("Ads: shown", shown);
	}

	[Fact]
	public void SingleEndShowsTheHighScoreOnlyOnANewTopAndAnAdEveryThirdGame() {
		G g = Mode("BeginSinglePlayer", 5);
		// One point against a stored top of 5 leaves the top at 5, so the high score text stays
		// hidden.
		g.PlayerScored(Cpu());
		Assert.Equal(5, PlayerPrefs.GetInt("Top Score SP"));
		// From 2, the next end screen counts as the third game and shows an ad. A second end
		// screen call then leaves the count at 3.
		g.globalConstants.gameNumber = 2;
		Assert.Contains("Ads: shown", Play.Output(() => g.DisplayEndScreen("Player 1")));
		Assert.False(g.highScoreText.activeSelf);
		g.DisplayEndScreen("Player 1");
		Assert.Equal(3, g.globalConstants.gameNumber);
	}

	[Fact]
	public void CoopScoresOnlyCpusAgainstItsTopAndEndsWhenBothAreOut() {
		G g = Mode("BeginCOOP", 0, 1);
		// The Chair scores nothing. The first CPU only ties the COOP top of 1, so isPersonalBest
		// stays false until the second CPU makes the score 2.
		g.PlayerScored(new GameObject("Chair"));
		g.PlayerScored(Cpu());
		Assert.False(g.isPersonalBest);
		g.PlayerScored(Cpu());
		Assert.True(PlayerPrefs.GetInt("Top Score COOP") == 2 && g.tmLblTopScr.text == "2");
		// In COOP the first player out ends nothing, and the end screen comes only once both
		// players are out.
		g.DisplayEndScreen("Player 1");
		Assert.False(g.isGameOver || On("End Screen"));
		g.DisplayEndScreen("Player 2");
		Assert.True(On("End Screen") && On("High Score Text"));
		Assert.Equal("You both scored 2!", g.lblFinalScore.text);
	}

	[Fact]
	public void VsGivesRoundsToTheOtherPlayerUntilTheThreshold() {
		G g = Mode("BeginVS");
		// Player 2 going out gives Player 1 the round, shown on a red banner with Continue offered
		// instead of Restart.
		Send("\"Bounds Left\" OnTriggerEnter2D \"Player 2\"");
		Assert.Equal("Player 1 wins the round!", g.lblRoundEndText.text);
		Assert.Equal(Color.red, g.sprEndBanner.color);
		Assert.True(g.btnContinue.activeSelf && !g.btnRestart.activeSelf);
		Send(C + "Continue");
		Engine.Frame();
		g = Game;
		// Set after the Continue reload, so Player 1 losing lifts Player 2 from 2 to 3. That
		// reaches the match threshold and brings the final text, both scores and Restart.
		g.globalConstants.vsP2Scr = 2;
		Assert.Equal("1", g.tmLblScrP1.text);
		g.DisplayEndScreen("Player 1");
		Assert.True(g.lblRoundEndText.text == "Player 2 wins!!" && g.sprEndBanner.color.Equals(Color.blue));
		Assert.Equal("Player 1 Score: 1\nPlayer 2 Score: 3", g.lblFinalScore.text);
		Assert.True(g.btnRestart.activeSelf && !g.btnContinue.activeSelf);
		Send(C + "Restart");
		Engine.Frame();
		// Restart clears the VS scores, so Player 2's board reads 0.
		Assert.Equal("0", Game.tmLblScrP2.text);
	}

	[Fact]
	public void GameOverReloadsWithNoEndScreen() {
		G g = Mode("BeginCOOP");
		// In COOP, GameOver for one player keeps the same controller, and only the second player's
		// GameOver reloads the scene.
		g.GameOver("Player 1");
		Engine.Frame();
		Assert.Same(g, Game);
		g.GameOver("Player 2");
		Engine.Frame();
		Assert.NotSame(g, Game);
		foreach (string loser in new[] { "Player 2", "Player 1" }) {
			g = Mode("BeginVS");
			// With both VS scores at 2, GameOver for either player returns to the demo within two
			// frames and shows no end screen.
			g.globalConstants.vsP1Scr = g.globalConstants.vsP2Scr = 2;
			g.GameOver(loser);
			Engine.Frame();
			Engine.Frame();
			Assert.Equal(T.Demo, Game.currentGameType);
			Assert.False(On("End Screen"));
		}
	}

	[Fact]
	public void PauseStopsTimeAndUnpauseBringsBackTheHud() {
		G g = Mode("BeginCOOP");
		Wait(5f);
		Send(C + "PauseGame");
		Assert.True(Time.timeScale == 0 && Everyplay.isPaused && On("Pause HUD") && !On("Two Player HUD"));
		// matchTime stays frozen while timeScale is 0.
		float t = g.matchTime;
		Wait(1f);
		Assert.Equal(t, g.matchTime);
		Send(C + "UnpauseGame");
		Assert.True(Time.timeScale == 1 && !Everyplay.isPaused && On("Two Player HUD") && !On("Pause HUD"));
		// ShowReplay passes scrP1 into the recording metadata as score.
		g.scrP1 = 4;
		Send(C + "ShowReplay");
		Assert.Equal<object>(4, Everyplay.metadata["score"]);
	}

	[Fact]
	public void SlidersSwingTheArmsAndMoveTheWrestler() {
		Mode("BeginCOOP");
		WrestlingMainChar2D w = W1;
		// The slider value 0.25 is read as an arm value of -0.5. While the P1 arm touches the P2
		// grab point, the arms turn at a 1000 to 300 ratio.
		Send(P1 + "SliderChanged 0.25");
		Send("\"P2 Grab Point\" OnCollisionEnter2D \"P1 Arm 1\"");
		Send(P1 + "SliderDown");
		Wait(1f);
		Assert.True(w.armSliderValue == -0.5f && w.arm02.angularVelocity < 0);
		Assert.Equal(1000f / 300, w.arm01.angularVelocity / w.arm02.angularVelocity, 3);
		// After leaving the grab point and releasing the slider, arm1Str is 300 and the arm's spin
		// stays fixed over the next second.
		Send("\"P2 Grab Point\" OnCollisionExit2D \"P1 Arm 1\"");
		Send(P1 + "SliderUp");
		Assert.Equal(300, w.arm1Str);
		float spin = w.arm01.angularVelocity;
		Wait(1f);
		Assert.Equal(spin, w.arm01.angularVelocity);
		Send(P1 + "MoveSliderChanged 1");
		Send(P1 + "MoveSliderDown");
		// Over six frames, one animator must show Kick and the other must show no Kick, and the
		// body must move right faster than 4.
		bool kicked = false, straight = false;
		for (int i = 0; i < 6; i++) {
			Engine.Frame();
			kicked |= w.anim.GetBool("Kick");
			straight |= !w.anim2.GetBool("Kick");
		}
		Assert.True(kicked && straight && w.Skeleton.velocity.x > 4);
	}

	[Fact]
	public void WrestlersRightThemselvesAndSoundHardHits() {
		Mode("BeginCOOP");
		WrestlingMainChar2D w = W1;
		MusicManager music = Game.thisMusicManager;
		// Tilted 45 degrees, the body is turned back with a negative angular velocity.
		w.Skeleton.rotation = 45;
		Wait(0.1f);
		Assert.True(w.Skeleton.angularVelocity < 0);
		// Speed 9 against Player 2 is too soft for a hit sound, and speed 30 against the ring
		// centre plays none either. Speed 12 against Player 2 plays the sound at volume 0.6.
		w.Skeleton.velocity = new Vector2(9, 0);
		Send("\"Player 2\" OnCollisionEnter2D \"Player 1\"");
		Assert.False(music.hitSFX.isPlaying);
		w.Skeleton.velocity = new Vector2(30, 0);
		Send(P1 + "OnCollisionEnter2D \"Ring Center\"");
		Assert.False(music.hitSFX.isPlaying);
		w.Skeleton.velocity = new Vector2(0, -12);
		Send("\"Player 2\" OnCollisionEnter2D \"Player 1\"");
		Assert.True(music.hitSFX.isPlaying && Math.Abs(music.hitSFX.volume - 0.6f) < 1e-4);
	}

	[Fact]
	public void MovingInTheAirPushesLessAndCpusPlayByThemselves() {
		G g = Mode("BeginSinglePlayer");
		WrestlingMainChar2D w = W1;
		Send(P1 + "MoveSliderChanged 1");
		Send(P1 + "MoveSliderDown");
		w.Skeleton.velocity = default;
		Wait(1f);
		float ground = w.Skeleton.velocity.x;
		// Same push from rest, once grounded and once in the air. The airborne speed comes out
		// about 0.7 of the grounded speed.
		w.Skeleton.velocity = default;
		w.isGrounded = false;
		Wait(1f);
		Assert.Equal(0.7f, w.Skeleton.velocity.x / ground, 1);
		g.SpawnWrestler();
		WrestlingMainChar2D cpu = GameObject.FindGameObjectWithTag("CPU").GetComponent<WrestlingMainChar2D>();
		Wait(10f);
		// After ten seconds, a spawned CPU has moved its own move slider and arm and holds a music
		// manager.
		Assert.True(cpu.moveSliderValue != 0 && cpu.arm01.angularVelocity != 0 && cpu.thisMusicManager);
	}

	[Fact]
	public void SliderControlCapsAndScrollResetCentres() {
		Mode("BeginSinglePlayer");
		Wait(5f);
		UISlider arm = Play.Get<UISlider>("Arm Slider");
		UIScrollBar move = Play.Get<UIScrollBar>("Move Slider");
		// Both controls start centred at 0.5. While the move slider is pressed, neither value is
		// pulled back, and releasing it recentres the move slider to 0.5.
		Assert.True(arm.value == 0.5f && move.value == 0.5f);
		arm.value = 0.3f;
		Send("\"Move Slider\" OnPress true");
		move.value = 0.9f;
		Wait(0.1f);
		Assert.True(arm.value == 0.3f && move.value == 0.9f);
		Send("\"Move Slider\" OnPress false");
		Assert.Equal(0.5f, move.value);
	}

	[Fact]
	public void LooksComeFromTheColourManagerAndTheRingFitsTheView() {
		G g = Mode("BeginVS");
		ColorManagerScript colors = g.GetComponent<ColorManagerScript>();
		WrestlerCustomisationScript p2 = Play.Get<WrestlerCustomisationScript>("Player 2");
		// Player 2's skin colour comes from the manager's skin colours and is applied to every
		// skin sprite. Both boots use the same index in their arrays, and Player 2's outfit is
		// blue.
		Assert.Contains(p2.currSknClr, colors.skinColours);
		Assert.All(p2.skin, s => Assert.Equal(p2.currSknClr, s.color));
		Assert.Equal(Array.IndexOf(colors.boots1, p2.sprBoots1.sprite), Array.IndexOf(colors.boots2, p2.sprBoots2.sprite));
		Assert.True(p2.sprShorts2.color.Equals(Color.blue) && p2.sprBoots1.color.Equals(Color.blue));
		// half is 8.76 scaled by 16/9, about 15.57. The post sits at 0.72 of it, the base scales
		// to 1.44 × 1.635 of it, and the left bound lies at -1.4 of it.
		float half = 8.76f * 16 / 9;
		Assert.Equal(0.72f * half, Play.Get<Transform>("Ring Post Right").position.x, 3);
		Assert.Equal(1.44f * half * 1.635f, Play.Get<Transform>("Ring Base").localScale.x, 3);
		Assert.Equal(-1.4f * half, Play.Get<Transform>("Bounds Left").position.x, 3);
		Assert.Equal(-1, Play.Get<Transform>("Bounds Right").position.y);
	}

	[Fact]
	public void OnlyTheFlaggedLooksChangeAndOnlyPresentHairIsTinted() {
		G g = Mode("BeginCOOP");
		WrestlerCustomisationScript looks = g.cpuWrestlerPrefab.GetComponent<WrestlerCustomisationScript>();
		// The flags are cleared on the prefab before spawning, so the CPU keeps white hair and
		// skin and no shorts sprite. Facial hair, once given a sprite, is still tinted from the
		// hair colours, and the boots from the CPU outfit colours.
		looks.isRandomHair = looks.isRandomSkinClr = looks.isRandomOutfit = false;
		looks.sprFacialHair.sprite = new Sprite();
		g.SpawnWrestler();
		Engine.Frame();
		looks = GameObject.FindGameObjectWithTag("CPU").GetComponent<WrestlerCustomisationScript>();
		Assert.True(looks.sprHair.color.Equals(Color.white) && looks.sprShorts1.sprite == null);
		Assert.All(looks.skin, s => Assert.Equal(Color.white, s.color));
		Assert.Contains(looks.sprFacialHair.color, g.GetComponent<ColorManagerScript>().hairColours);
		Assert.Contains(looks.sprBoots2.color, g.GetComponent<ColorManagerScript>().cpuOutiftColours);
	}
}
