// "Wrestling Main": the wrestling game.
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes {
	public static void WrestlingMain() {
		MainCamera();
		WrestlingGameControllerScript game = Make<WrestlingGameControllerScript>("Wrestling Game Controller", null, "Wrestling Game Controller");
		game.spawnRate = 3;
		game.vsWinThreshold = 3;
		game.isPropsOn = true;

		ColorManagerScript colors = game.gameObject.AddComponent<ColorManagerScript>();
		Sprite[] Sprites(params string[] names) => names.Select(n => n == null ? null : new Sprite { name = n }).ToArray();
		colors.hair = Sprites(null, "Mohawk", "Mullet");
		colors.facialHair = Sprites(null, "Moustache", "Beard");
		colors.boots1 = Sprites("Boots Left", "High Boots Left");
		colors.boots2 = Sprites("Boots Right", "High Boots Right");
		colors.shorts1 = Sprites("Shorts Left", "Trunks Left");
		colors.shorts2 = Sprites("Shorts Right", "Trunks Right");
		colors.hairColours = new[] { new Color(0.1f, 0.1f, 0.1f), new Color(0.9f, 0.8f, 0.3f), new Color(0.6f, 0.3f, 0.1f) };
		colors.skinColours = new[] { new Color(1, 0.85f, 0.7f), new Color(0.8f, 0.6f, 0.4f), new Color(0.45f, 0.3f, 0.2f) };
		colors.cpuOutiftColours = new[] { new Color(0, 0.7f, 0), new Color(1, 0.8f, 0), new Color(0.6f, 0, 0.8f) };

		GlobalScript global = Engine.Prefab(Make("Global", null, "Global")).AddComponent<GlobalScript>();
		global.currentGlobalGameType = WrestlingGameControllerScript.WrestlingGameType.Demo;
		game.globalPrefab = global.gameObject;

		game.musicManagerPrefab = MusicManagerPrefab();

		GameObject Body(string name, GameObject parent, string tag, float x, float y) {
			GameObject go = Make(name, parent, tag, x, y);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<Collider2D>();
			return go;
		}
		GameObject Wrestler(string name, string tag, string part, float x, bool cpu) {
			GameObject root = Body(name, null, tag, x, 0);
			SpriteRenderer Art(GameObject go) => go.AddComponent<SpriteRenderer>();
			SpriteRenderer Piece(string piece, GameObject parent, float dx, float dy) => Art(Make(part + " " + piece, parent, null, x + dx, dy));
			WrestlingMainChar2D w = root.AddComponent<WrestlingMainChar2D>();
			w.isCPU = cpu;
			w.isGrounded = true;
			w.stability = 0.3f;
			w.stablizeSpeed = 200;
			w.arm1Str = w.arm2Str = w.arm1StrMaster = w.arm2StrMaster = 300;
			w.armLiftStr = 1000;
			Rigidbody2D Arm(int i) {
				GameObject arm = Body(part + " Arm " + i, root, "Arm " + i, x + (i == 1 ? -0.6f : 0.6f), 0.5f);
				arm.AddComponent<WrestlingArmScript>().wrestlerScript = w;
				return arm.GetComponent<Rigidbody2D>();
			}
			w.arm01 = Arm(1);
			w.arm02 = Arm(2);
			GameObject leg1 = Body(part + " Leg 1", root, null, x - 0.3f, -1), leg2 = Body(part + " Leg 2", root, null, x + 0.3f, -1);
			w.anim = leg1.AddComponent<Animator>();
			w.anim2 = leg2.AddComponent<Animator>();
			Body(part + " Grab Point", root, null, x, 0.9f).AddComponent<GrabPointScript>();

			WrestlerCustomisationScript looks = root.AddComponent<WrestlerCustomisationScript>();
			GameObject head = Body(part + " Head", root, null, x, 1.2f);
			looks.skin = new[] { Art(root), Art(head), Art(w.arm01.gameObject), Art(w.arm02.gameObject) };
			looks.sprHair = Piece("Hair", head, 0, 1.5f);
			looks.sprFacialHair = Piece("Facial Hair", head, 0, 1);
			looks.sprShorts1 = Piece("Shorts 1", leg1, -0.3f, -0.7f);
			looks.sprShorts2 = Piece("Shorts 2", leg2, 0.3f, -0.7f);
			looks.sprBoots1 = Piece("Boots 1", leg1, -0.3f, -1.6f);
			looks.sprBoots2 = Piece("Boots 2", leg2, 0.3f, -1.6f);
			looks.outfit = new[] { looks.sprShorts1, looks.sprShorts2 };
			looks.isRandomHair = looks.isRandomHairClr = looks.isRandomSkinClr = looks.isRandomOutfit = true;
			looks.isRandomOutfitClr = cpu;
			looks.curOutfitClr = tag == "Player 2" ? Color.blue : Color.red;
			return root;
		}

		game.cpuWrestlerPrefab = Engine.Prefab(Wrestler("CPU Wrestler", "CPU", "CPU", 0, true));
		game.props = new[] { Engine.Prefab(Body("Chair", null, null, 0, 0)), Engine.Prefab(Body("Table", null, null, 0, 0)) };

		GameObject ring = game.wrestlingRing = Make("Wrestling Ring", null, null, 0, -3);
		Transform postLeft = Make("Ring Post Left", ring, null, -10, -1).transform, postRight = Make("Ring Post Right", ring, null, 10, -1).transform;
		GameObject ringCenter = Make("Ring Center", ring, "Ground", 0, -2);
		ringCenter.AddComponent<Collider2D>();
		GameObject ringBase = Make("Ring Base", ring, null, 0, -3.5f);

		game.playerWrestlers = new[] { Wrestler("Player 1", "Player 1", "P1", -4, false), Wrestler("Player 2", "Player 2", "P2", 4, false) };

		T Text<T>(string name, GameObject parent, string text) where T : Component, new() {
			T c = Make<T>(name, parent);
			if (c is UILabel label) label.text = text; else if (c is TextMeshPro tm) tm.text = text;
			return c;
		}
		GameObject Hidden(GameObject go) {
			go.SetActive(false);
			return go;
		}

		GameObject board = Make("Scoreboard", null, null, 0, 7);
		game.tmLblScrP1Description = Text<TextMeshPro>("P1 Score Description", board, "Player 1");
		game.tmLblScrP1 = Text<TextMeshPro>("P1 Score", board, "0");
		game.tmLblTopScrDescription = Text<TextMeshPro>("Top Score Description", board, "Top Score");
		game.tmLblTopScr = Text<TextMeshPro>("Top Score", board, "0");
		game.player2Scoreboard = Make("Player 2 Scoreboard", board);
		game.tmLblScrP2Description = Text<TextMeshPro>("P2 Score Description", game.player2Scoreboard, "Player 2");
		game.tmLblScrP2 = Text<TextMeshPro>("P2 Score", game.player2Scoreboard, "0");

		GameObject hudRoot = Make("UI Root");
		GameObject Controls(GameObject hud, string suffix) {
			SliderControl arm = Make<SliderControl>("Arm Slider" + suffix, hud);
			arm.gameObject.AddComponent<UISlider>().value = 1;
			ScrollReset move = Make<ScrollReset>("Move Slider" + suffix, hud);
			move.bar = move.gameObject.AddComponent<UIScrollBar>();
			move.bar.value = 1;
			return hud;
		}
		GameObject single = Controls(Make("Single Player HUD", hudRoot), "");
		GameObject both = Controls(Controls(Make("Two Player HUD", hudRoot), " 1"), " 2");
		GameObject demo = Make("Demo HUD", hudRoot);
		Text<UILabel>("Title", demo, "Wrestling");
		GameObject pause = Make("Pause HUD", hudRoot);
		Text<UILabel>("Paused", pause, "Paused");
		GameObject end = Make("End Screen", hudRoot);
		game.sprEndBanner = Make<UISprite>("End Banner", end);
		game.lblRoundEndText = Text<UILabel>("Round End Text", end, "Game Over");
		game.lblFinalScore = Text<UILabel>("Final Score", end, "");
		game.highScoreText = Hidden(Text<UILabel>("High Score Text", end, "New top score!").gameObject);
		game.btnViewReplay = Hidden(Text<UILabel>("View Replay", end, "View Replay").gameObject);
		game.btnContinue = Hidden(Text<UILabel>("Continue", end, "Continue").gameObject);
		game.btnRestart = Hidden(Text<UILabel>("Restart", end, "Restart").gameObject);
		game.playerHUDS = new[] { Hidden(single), Hidden(both), Hidden(demo), Hidden(pause), Hidden(end) };
		game.introPanel = Make("Intro Panel", hudRoot);
		Text<UILabel>("Intro Text", game.introPanel, "Push them out of the ring!");
		Hidden(game.introPanel);

		WresltingSceneLayoutScript layout = Make<WresltingSceneLayoutScript>("Bounds");
		layout.ringPostLeft = postLeft;
		layout.ringPostRight = postRight;
		layout.ringCenter = ringCenter;
		layout.ringBase = ringBase;
		Transform Bound(string name, float x, float y) {
			GameObject go = Make(name, layout.gameObject, null, x, y);
			go.AddComponent<Collider2D>();
			go.AddComponent<WrestlingBoundsScript>().wrestlingGameController = game;
			return go.transform;
		}
		layout.boundsLeft = Bound("Bounds Left", -20, -4);
		layout.boundsRight = Bound("Bounds Right", 20, -4);
		Bound("Bounds Bottom", 0, -20);
	}
}
