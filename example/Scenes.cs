// The host's scenes: each builder puts the game's own components on GameObjects and wires their
// public fields as the scene file in the editor would. Registered by name in build order.
using System;
using System.Collections.Generic;
using DorroRix;
using Lanlara.Util;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The game's Facebook page, whose like is rewarded.</summary>
	public const string facebookPageId = "1000000000000001";

	/// <summary>
	/// Each name is the string other code loads a scene by: Splash points tutorialScene at
	/// "level_game_tutorial" and titleScene at "title", Title points nextLevel at "home", and a
	/// server error reloads "splash".
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("intro", Intro);
		EngineHost.RegisterScene("splash", Splash);
		EngineHost.RegisterScene("title", Title);
		EngineHost.RegisterScene("game_scene", Game);
		EngineHost.RegisterScene("home", Home);
		EngineHost.RegisterScene("test", Test);
		EngineHost.RegisterScene("level_game_tutorial", Tutorial);
	}

	/// <summary>A node with the given components, under a parent.</summary>
	public static GameObject Node(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		// SetParent with false keeps the node's local position, rotation and scale rather than its
		// world ones; a null parent leaves the node at the scene root.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Node(name, parent, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A button that sends its handler's name to the target, as NGUI's UIButtonMessage does.</summary>
	public static GameObject Button(string name, Transform parent, GameObject target, string handler, string title = "")
	{
		// UIButtonMessage calls the method named functionName on the target GameObject, so handler
		// must name a method of a component on target, spelled exactly as there.
		GameObject go = Node(name, parent, typeof(UIImageButton), typeof(UIButtonMessage));
		UIButtonMessage msg = go.GetComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = handler;
		// The title goes on a child named "label"; with the default empty title the button shows
		// no caption.
		Label("label", go.transform, title);
		return go;
	}

	public static UIPanel Panel(string name, Transform parent, bool active = true)
	{
		UIPanel panel = Node(name, parent, typeof(UIPanel)).GetComponent<UIPanel>();
		panel.gameObject.SetActive(active);
		return panel;
	}

	/// <summary>
	/// The boot scene, loaded once: the intro, the managers kept for the whole game and the scene
	/// loader, a single instance (a reset destroys the title's managers while a scene change is under
	/// way).
	/// </summary>
	static void Intro()
	{
		// global:: is needed because inside Scenes the bare name Intro means this method, not the
		// Intro component type.
		new GameObject("Intro").AddComponent<global::Intro>();
		// The managers come first; the loader's shut sound below, "sfx_shut", is one of the SFX
		// items they register.
		KeptManagers();
		LoadSceneManager loader = Add<LoadSceneManager>("scene loader", null);
		loader.sfx_shutsound = "sfx_shut";
		loader.loadingSceneEffectorPrefab = EngineHost.Prefab(() => Node("loading effect", null, typeof(Animator), typeof(SceneLoadingEffector)));
		// The VS effect is the plain effect's root plus a child "vs" carrying its own Animator and
		// OS_VSLoadingScene.
		loader.vsLoadingSceneEffectorPrefab = EngineHost.Prefab(() =>
		{
			GameObject vs = Node("vs loading effect", null, typeof(Animator), typeof(SceneLoadingEffector));
			Node("vs", vs.transform, typeof(Animator), typeof(OS_VSLoadingScene));
			return vs;
		});
	}

	static void Splash()
	{
		GameObject root = Node("splash", null);
		var splash = root.AddComponent<StartSceneController>();
		splash.panelKakao = Panel("panel platform logo", root.transform);
		splash.panelPublisher_1 = Panel("panel publisher logo", root.transform);
		splash.panelLoading = Panel("panel loading", root.transform);
		Label("label", splash.panelLoading.transform, "Loading...");
		splash.splash_audio = root.AddComponent<AudioSource>();
		splash.splash_audio.clip = new AudioClip { name = "splash jingle" };
		// Both strings must stay equal to names passed to EngineHost.RegisterScene in Register.
		splash.tutorialScene = "level_game_tutorial";
		splash.titleScene = "title";
		// The logo is a child of panelKakao, so it shows and hides with that panel.
		GameObject logo = Node("logo", splash.panelKakao.transform, typeof(SplashIPadControl));
		logo.GetComponent<SplashIPadControl>().targetScale = Vector3.one;
		// The second path, "panel loading", is the name of the loading panel built above.
		root.AddComponent<UIMCS_Preloader>().uiPath = new[] { "panel message box", "panel loading" };
	}

	/// <summary>The managers kept for the whole game, made once in the boot scene.</summary>
	static void KeptManagers()
	{
		// Every kept manager is a component on this one "managers" node, so all of them share a
		// single GameObject.
		GameObject root = Node("managers", null);
		root.AddComponent<BRANELORSecuredPrefInit>();
		root.AddComponent<TextManager>();
		AudioController audio = root.AddComponent<AudioController>();
		// Item names are the names code plays: bgm_home and bgm_game are BRANELORAudioManager's
		// defaults, sfx_shut is the scene loader's shut sound, and fx_home_button_click is the
		// battle HUD's skill sound.
		audio.AudioCategories = new[]
		{
			new AudioCategory { Name = "Music", AudioItems = new[] { "bgm_home", "bgm_game", "bgm_game_result" } },
			new AudioCategory { Name = "SFX", AudioItems = new[] { "jump", "Subtle Jump with Voice", "Arcade Game Jump 21", "Game Over Arcade 6",
				"sfx_ui_loading_panel_moving", "sfx_money_count_lp", "sfx_money_count_done", "fx_home_button_click", "fx_game_wind",
				"slot_btn", "slot_stop", "slot_wheel", "second_player_engine_start", "sfx_countdown", "sfx_shut", "sfx_coin" } },
			new AudioCategory { Name = "Voice", AudioItems = new[] { "Character Death Voice 11", "vo_boss_enter_03_2" } },
		};
		root.AddComponent<BRANELOR_AudioConfig>();
		root.AddComponent<OS_LoginManager>();
		root.AddComponent<KKHomeManager>();
		root.AddComponent<BRANELORAudioManager>();
		root.AddComponent<BRANELORAdsPlacementManager>();
		var review = root.AddComponent<BRANELOR_ConfirmReviewManager>();
		// 60 and 3 set the review prompt's play-time-in-seconds and every-round thresholds, as the
		// field names read them.
		review.startConfirmReviewAfterPlayTimeInSec = 60;
		review.confirmReviewEveryRound = 3;
		root.AddComponent<BRANELOR_LoadingNotice>();
		root.AddComponent<BRANELORServerGameSettingConfigManager>().key = "server_game_setting";
		root.AddComponent<BRANELORLeaderboard>();
		root.AddComponent<OSTimeManager>();
		root.AddComponent<GameResultReporter>();
		root.AddComponent<BRANELORAuthManager>();
		root.AddComponent<OS_InboxData>();
		root.AddComponent<OSPlayerFreeGift>().dataKey = "free_gift";
		Placements(root);
		root.AddComponent<LocalNotiUtil>();
		root.AddComponent<BRANELORFlurryBinding>();
		root.AddComponent<BRANELOR_ProjectConfDebug>();
		root.AddComponent<IDs>();
		root.AddComponent<Soomla.Store.Example.purchaseAds>();
		var facebookActions = root.AddComponent<BRANELORFacebookActionManager>();
		facebookActions.isLikeRewarded = new BRANELORPersistentInt { DF_KEY = "DF_FB_LIKE_REWARDED" };
		facebookActions.FacebookPageID = facebookPageId;
		var setup = root.AddComponent<OS_PlayerSetup>();
		// Of the three persistent values made here, only shadow sets defaultVal, to 1.
		setup.autoRecord = new BRANELORPersistentInt { DF_KEY = "DF_AUTO_RECORD" };
		setup.shadow = new BRANELORPersistentInt { DF_KEY = "DF_SHADOW", defaultVal = 1 };
	}

	/// <summary>
	/// What the title scene's loader makes on each visit and a reset destroys by name: the level
	/// loader, the social sign-in and the session's game data.
	/// </summary>
	static GameObject SingletonLoader()
	{
		// The root holds RemoteLevelLoadManager and parents the facebook and game data nodes, so
		// destroying the root takes both with it. Until a RemoteLevelLoadManager exists,
		// BRANELORServerUtil.apiServer falls back to the login server.
		return EngineHost.Prefab(() =>
		{
			GameObject root = Node("level loader", null, typeof(RemoteLevelLoadManager));
			Add<BRANELORFacebookManager>("facebook", root.transform);
			Add<OS_GameData>("game data", root.transform);
			return root;
		});
	}

	static void Title()
	{
		GameObject root = Node("title", null);
		var title = root.AddComponent<TitleSceneController>();
		title.singletonLoaderPerfab = SingletonLoader();
		title.nextLevel = "home";
		title.startupAdPlacementId = "startup";
		title.loading = Panel("loading", root.transform, false);
		title.lblLadingInfo = Label("loading info", title.loading.transform);
		title.pnlProgressbar = Panel("progress", root.transform, false);
		title.uiProgressbar = Node("bar", title.pnlProgressbar.transform, typeof(UISlider)).GetComponent<UISlider>();
		title.lblProgress = Label("progress label", title.pnlProgressbar.transform);
		title.pnlBtnsLogin = Panel("login buttons", root.transform, false);
		// Both login buttons target root, whose only component is TitleSceneController, so their
		// handlers must be its methods.
		Button("btn google play", title.pnlBtnsLogin.transform, root, "onClickNativeLoginPlay", "Google Play");
		Button("btn guest", title.pnlBtnsLogin.transform, root, "onClickGuestPlay", "Guest play");
		title.pnlBtnsGuestLogin = Panel("guest login buttons", root.transform, false);
		// The guest-only panel repeats the guest button with the same handler; the two nodes share
		// a name but not a parent.
		Button("btn guest", title.pnlBtnsGuestLogin.transform, root, "onClickGuestPlay", "Guest play");
		GameObject notice = Node("notice button", root.transform, typeof(BRANELOR_UI_NoticeBtn));
		// This button targets the notice node, so openNoticeListPopup is looked up on
		// BRANELOR_UI_NoticeBtn, not on the title controller.
		Button("btn notice", notice.transform, notice, "openNoticeListPopup", "Notice");
		// Like the notice button, the start button sits straight under root, outside the hidden
		// panels, so it is active from the start.
		Button("btn start", root.transform, root, "onClickStart", "Start");
	}
}
