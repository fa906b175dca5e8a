// The host's game_scene: the round as the scene file wires it (cameras, GameController with its
// ToyEngine, the Ball, the zigzag path of Blocks with gems, and the round's panels).
using System;
using System.Collections.Generic;
using DorroRix;
using Lanlara;
using Lanlara.AnimalGaga;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The first path: runs along +z and +x, turning after these many blocks.</summary>
	public static readonly int[] pathSegments = { 6, 4, 5, 3, 6, 4 };

	static GameObject Block()
	{
		// The block is built once inside a prefab builder. Path then clones it, so every block and
		// gem shares the collider sizes and delays set here.
		return EngineHost.Prefab(() =>
		{
			// The two BoxColliders are read back by index in the order they were added. Index 0 is
			// the solid one; index 1 is the trigger.
			GameObject block = Node("block", null, typeof(BoxCollider), typeof(BoxCollider), typeof(Blocks));
			block.GetComponents<BoxCollider>()[1].isTrigger = true;
			// The default box on an empty object is 1 by 1 by 1. This trigger is 0.2 taller, so it
			// reaches 0.1 above the top face and 0.1 below the bottom face.
			block.GetComponents<BoxCollider>()[1].size = new Vector3(1f, 1.2f, 1f);
			block.GetComponent<Blocks>().dropDelay = 1f;
			GameObject gem = Node("Diamond", block.transform, typeof(BoxCollider), typeof(Diamond));
			// The gem sits 0.9 above the block's centre, which is 0.4 above the top face at 0.5.
			// Its 0.4 trigger box therefore spans heights 0.7 to 1.1.
			gem.transform.localPosition = new Vector3(0, 0.9f, 0);
			gem.GetComponent<BoxCollider>().isTrigger = true;
			gem.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			gem.GetComponent<Diamond>().fx_Particule = "fx_gem";
			// This reference to the gem is what lets Path remove the gem from the first pad
			// blocks.
			block.GetComponent<Blocks>().Diamond = gem;
			return block;
		});
	}

	/// <summary>Lays the first path from the origin; the spawner carries it on from the last block.</summary>
	static spawner Path(GameObject blockPrefab)
	{
		// Each segment s lays pathSegments[s] blocks, along +z when s is even and along +x when s
		// is odd. With 6, 4, 5, 3, 6, 4 that makes 28 blocks, and the last one lands at (10, 0,
		// 17).
		spawner path = Node("path", null, typeof(spawner)).GetComponent<spawner>();
		path.blockPrefab = blockPrefab;
		Vector3 at = Vector3.zero;
		// If pathSegments is empty or all zero, last stays null and reading its transform below
		// throws.
		GameObject last = null;
		for (int s = 0; s < pathSegments.Length; s++)
			for (int i = 0; i < pathSegments[s]; i++)
			{
				// Passing true to SetParent keeps each clone at the world position it was
				// instantiated at.
				last = (GameObject)UnityEngine.Object.Instantiate(blockPrefab, at, Quaternion.identity);
				last.transform.SetParent(path.transform, true);
				// Where the ball waits for the start the path is a plain pad: it does not sink and has no gem.
				if (s == 0 && i < 3)
				{
					// The gem is destroyed first because it is reached through the Blocks
					// component. Destroying Blocks first would lose the reference and leave the
					// gem on the pad.
					UnityEngine.Object.DestroyImmediate(last.GetComponent<Blocks>().Diamond);
					UnityEngine.Object.DestroyImmediate(last.GetComponent<Blocks>());
				}
				// The step comes after placing, so a segment's first block is the corner square
				// just past the previous segment's last. For example, the block at (0, 0, 6)
				// starts the +x run after the +z run ended at (0, 0, 5).
				at += s % 2 == 0 ? Vector3.forward : Vector3.right;
			}
		path.lastBlock = last.transform;
		return path;
	}

	static TextMesh Text(string name, Transform parent, string text = "")
	{
		GameObject go = Node(name, parent, typeof(MeshRenderer), typeof(TextMesh));
		go.GetComponent<TextMesh>().text = text;
		return go.GetComponent<TextMesh>();
	}

	static void Game()
	{
		// The GUI camera is told apart from the main camera only by its tag.
		Node("gui camera", null, typeof(Camera)).tag = "TAG_GAME_GUI_CAM";
		GameObject cam = Node("main camera", null, typeof(Camera), typeof(CameraMovement), typeof(BRANELOR_Shakable), typeof(ToyCamera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(-6, 10, -6);
		// The ToyCamera's shake goes through the Shakable component on the same camera object.
		cam.GetComponent<ToyCamera>().shackable = cam.GetComponent<BRANELOR_Shakable>();

		Recording();
		GameObject scene = Node("game scene", null, typeof(GameSceneController));
		Transform ui = Node("ui", null).transform;

		GameObject ballGo = Node("Ball", null, typeof(BoxCollider), typeof(Rigidbody), typeof(Animator), typeof(Ball));
		// At height 0.75, the ball's 0.5 box has its bottom at 0.5, which is the top face of the
		// block at the origin. The ball therefore starts resting on the first pad.
		ballGo.transform.position = new Vector3(0, 0.75f, 0);
		// The ball's own ground ray must not hit the ball.
		ballGo.layer = LayerMask.NameToLayer("Ignore Raycast");
		ballGo.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		Ball ball = ballGo.GetComponent<Ball>();
		ball.colors = new[] { Color.white, Color.yellow };
		// The score text is a child of the ball, so it moves with it. The "ad on the way" texts
		// sit under the ui node instead.
		ball.curScore = Text("score", ballGo.transform);
		ball.adonway = Text("ad on the way", ui);
		ball.adonway1 = Text("ad on the way 2", ui);
		ball.colorRef = Node("color", ballGo.transform);
		ball.SoundOn = Node("sound on", ui);
		ball.SoundOff = Node("sound off", ui);
		ball.bodyTransform = Node("body", ballGo.transform).transform;
		ball.dirlight = Node("light", null, typeof(Light), typeof(GameLight), typeof(RunmodeOption)).GetComponent<Light>();
		// The light's run mode option is given the same Light that the ball keeps.
		ball.dirlight.GetComponent<RunmodeOption>().light = ball.dirlight;
		ball.rigidbody = ballGo.GetComponent<Rigidbody>();
		cam.GetComponent<CameraMovement>().BALL = ballGo;
		// One block prefab is built and passed in; every path block is a clone of it.
		Path(Block());

		var toy = Node("toy", null, typeof(ToyEngine)).GetComponent<ToyEngine>();
		// At 0.2 per second, a rise from 0 to the cap of 6 spans 30 seconds.
		toy.difficulty = new LevelDifficulty { startVal = 0, maxVal = 6, deltaPerSecond = 0.2f, effectiveTimeFrom = 5 };
		toy.ai = new AudioInfo { sound = true, clear = "Game Over Arcade 6" };
		toy.timeMax = 60;
		toy.scorePanel = Node("score panel", ui, typeof(ScorePanel)).GetComponent<ScorePanel>();
		// The builder returns the label object, and the panel keeps its PoolableObject component
		// as the prefab.
		toy.scorePanel.scorePrefab = EngineHost.Prefab(() =>
		{
			GameObject label = Node("score label", null, typeof(PoolableObject), typeof(UILabel), typeof(Animator), typeof(ScoreLabel));
			label.GetComponent<ScoreLabel>().lblScore = label.GetComponent<UILabel>();
			label.GetComponent<ScoreLabel>().animator = label.GetComponent<Animator>();
			return label;
		}).GetComponent<PoolableObject>();

		var game = Node("game controller", null, typeof(GameController)).GetComponent<GameController>();
		game.toy = toy;
		game.stopMusicOnGameOver = true;
		// "banner" is the placement_id of the AdMob banner that Placements registers.
		game.bottom_ads_plancement_id = "banner";
		game.introDialogPlayed = new BRANELORPersistentInt { DF_KEY = "DF_INTRO_DIALOG_PLAYED" };
		game.isTutorialDisplayed = new BRANELORPersistentInt { DF_KEY = "DF_TUTORIAL_DISPLAYED" };
		game.pnlCountdown = Node("countdown", ui, typeof(UIPanel), typeof(Animator), typeof(PanelCountDown)).GetComponent<PanelCountDown>();
		game.pnlCountdown.sfx_countdown = "sfx_countdown";
		game.dialogEpisode_Intro = Dialog(ui);

		var hud = Node("hud text", ui, typeof(HUDTextPanel)).GetComponent<HUDTextPanel>();
		hud.hudTextPrefab = EngineHost.Prefab(() => Node("hud text", null, typeof(PoolableObject), typeof(UIFollowTarget), typeof(HUDText))).GetComponent<PoolableObject>();

		var high = Node("high score", ui, typeof(UIPanel), typeof(GEAnimNGUI), typeof(HighScorePanel)).GetComponent<HighScorePanel>();
		high.lblHighScore = Node("best", high.transform, typeof(UILabel), typeof(BRANELORTweenLabel)).GetComponent<BRANELORTweenLabel>();

		// The bottom and center menus are children of panelContents, so they go inactive whenever
		// the contents do.
		var menu = Node("game over menu", ui, typeof(GameOverMenuPanel)).GetComponent<GameOverMenuPanel>();
		menu.panelContents = Panel("game over contents", menu.transform);
		menu.panelBottomMenu = Panel("bottom menu", menu.panelContents.transform);
		// The retry, mailbox and share buttons all target the GameSceneController's object, each
		// with its own handler name.
		Button("btn retry", menu.panelBottomMenu.transform, scene, "onClickRetry", "Retry");
		Button("btn mailbox", menu.panelBottomMenu.transform, scene, "onClickMessage", "Mailbox");
		menu.panelCenterMenu = Panel("center menu", menu.panelContents.transform);
		menu.panelBlock = Panel("block", menu.panelContents.transform);
		menu.pnlTicketInfo = Panel("ticket info", menu.panelContents.transform);
		Button("btn share", menu.panelBottomMenu.transform, scene, "onClickShareSnapshot", "Share");
		// Resources.Load returns null when the asset is missing, and Instantiate then throws. The
		// clone is renamed from its "(Clone)" name and kept inactive.
		GameObject result = UnityEngine.Object.Instantiate((GameObject)Resources.Load("UI/panel game result"), menu.panelContents.transform);
		result.name = "game result";
		result.SetActive(false);
		// RoundRewards reads panelContents and panelBottomMenu, so it must run after both are
		// assigned.
		RoundRewards(menu);
		BattleHud(ui);
		// SceneHelpers finds the ToyEngine with FindObjectOfType, so it must run after the toy
		// node exists.
		SceneHelpers(ui, cam.transform, ballGo.transform);
		Button("btn pause", ui, scene, "onClickGamePauseMenu", "Pause");
		var snapshot = Node("snapshot", ui, typeof(Animator), typeof(UIMCSMessageBox), typeof(Lanlara.Util.BRANELORSnapshot)).GetComponent<Lanlara.Util.BRANELORSnapshot>();
		snapshot.animator = snapshot.GetComponent<Animator>();
		snapshot.animatedPanel = Panel("snapshot view", snapshot.transform);
		snapshot.textureSnapshot = Node("picture", snapshot.animatedPanel.transform, typeof(UITexture)).GetComponent<UITexture>();

		Text("current score", ui).gameObject.AddComponent<scoretext>();
		TextMesh tap = Text("tap to start", ui, "Swipe left to turn, right to jump");
		// Delay is handed the same TextMesh it sits on, whose text is the swipe instruction.
		tap.gameObject.AddComponent<Delay>().tap = tap;
		tap.gameObject.AddComponent<zigzagandtap>();
		Text("best score", ui).gameObject.AddComponent<BestScoreText>().textt = "BEST ";
		Node("menu buttons", ui, typeof(Buttonsmenu));
		Node("restore panel", ui, typeof(RestoreAndRemove));
		Node("game over title", ui, typeof(GameOverMovement));
		Node("hud", ui, typeof(GameHud)).GetComponent<GameHud>().lblCoin = Label("coins", ui);
	}

	/// <summary>
	/// The tutorial: the round's scene run by the tutorial controller, with the session's game data
	/// that restarting the tutorial destroys.
	/// </summary>
	static void Tutorial()
	{
		// Game builds the whole round first; the tutorial controller and game data nodes are then
		// added beside it.
		Game();
		Node("tutorial", null, typeof(OS_TutorialController));
		Node("game data", null, typeof(OS_GameData));
		// Before any sign-in there is no mailbox or stage to show.
		UnityEngine.Object.DestroyImmediate(GameObject.Find("mail count"));
		UnityEngine.Object.DestroyImmediate(GameObject.Find("stage name"));
	}

	/// <summary>The intro dialog: an actor whose lines type out, and a continue button.</summary>
	static BRANELORDialogEpisode Dialog(Transform ui)
	{
		var episode = Node("intro dialog", ui, typeof(BRANELORDialogEpisode)).GetComponent<BRANELORDialogEpisode>();
		episode.pnlBtn = Panel("continue", episode.transform);
		// The continue button sends "onBtnClicked" to the episode's own object.
		Button("btn continue", episode.pnlBtn.transform, episode.gameObject, "onBtnClicked", "Continue");
		var actor = Node("guide", episode.transform, typeof(BRANELORDialogActor)).GetComponent<BRANELORDialogActor>();
		actor.thumb = Node("face", actor.transform, typeof(UISprite), typeof(UISpriteAnimation)).GetComponent<UISprite>();
		actor.lblText = Label("line", actor.transform);
		// When the typewriter finishes a line, NGUI's EventDelegate calls onFinishText on the
		// actor.
		actor.lblText.gameObject.AddComponent<TypewriterEffect>().onFinished.Add(new EventDelegate(actor, "onFinishText"));
		// Both items use the one actor, so a single face and line label show both texts, in list
		// order.
		episode.items = new List<BRANELORDialogItem>
		{
			new BRANELORDialogItem { actor = actor, text = "DIALOG_INTRO_1" },
			new BRANELORDialogItem { actor = actor, text = "DIALOG_INTRO_2" },
		};
		return episode;
	}
}
