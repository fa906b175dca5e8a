// Starts the game as the example host does: a fresh engine with its own save folder, the host's
// scenes registered, and the game server stand-in on the settings' address. The engine is one per
// process, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
	public const int Title = 2;

	/// <summary>saved runs on the new device's storage before the scene loads.</summary>
	public static void Start(int scene = 0, Action saved = null)
	{
		data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		GooglePlayConnection.localPlayer = null;
		Restart(scene, saved);
	}

	static string data;

	/// <summary>The program started again on the same device.</summary>
	public static void Restart(int scene, Action saved = null)
	{
		EngineHost.Reset(data);
		SPFacebook.instance.FB.Logout();
		Host.Clear();
		saved?.Invoke();
		Scenes.Register();
		// The boot scene's kept loader first, as the program starts there.
		if (scene > 0) EngineHost.LoadScene(0);
		EngineHost.LoadScene(scene);
	}

	/// <summary>The server stand-in keeping its players in folder (by default one of this test's own).</summary>
	public static GameServer.Server Server(string folder = null)
	{
		var server = new GameServer.Server("127.0.0.1:18080", folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		server.Start();
		return server;
	}

	/// <summary>Runs frames, playing the queued player actions, until the condition holds.</summary>
	public static void Until(Func<bool> condition, float seconds = 30f)
	{
		Assert.True(EngineHost.RunUntil(() => { Host.Frame(); return condition(); }, seconds), "timed out");
	}

	/// <summary>The message box on top, if one is up.</summary>
	public static UIMCSMessageBox Box()
	{
		return UnityEngine.Object.FindObjectsOfType<UIMCSMessageBox>().LastOrDefault(b => b.lblTitle != null);
	}

	/// <summary>A guest signed in on an earlier start, as OSLoginSession saves it, past the tutorial.</summary>
	public static void SavedGuest(string uid)
	{
		new OSLoginSession().setSession(uid, "Guest000001", "", OS_LoginManager.LOGIN_TYPE.guest, true);
		PlayerPrefs.SetInt(OS_GameUtil.K_TUTORIAL_DONE, 1);
	}
}

public static class Round
{
	/// <summary>A saved guest signs in and reaches the home screen.</summary>
	public static void Home(Action saved = null)
	{
		GameRun.Start(GameRun.Title, () => { GameRun.SavedGuest("guest-0042"); saved?.Invoke(); });
		GameRun.Until(() => Application.loadedLevelName == "home");
		EngineHost.Step();
	}

	/// <summary>A saved guest signs in and lands in game_scene; seen marks the intro and tutorial as already shown.</summary>
	public static void Enter(bool seen = true, Action saved = null)
	{
		Home(() =>
		{
			if (seen)
			{
				SecuredPlayerPrefs.SetInt("DF_INTRO_DIALOG_PLAYED", 1);
				SecuredPlayerPrefs.SetInt("DF_TUTORIAL_DISPLAYED", 1);
			}
			saved?.Invoke();
		});
		Host.Parse("--press", "onClickGameReady");
		GameRun.Until(() => Application.loadedLevelName == "game_scene");
		EngineHost.Step();
	}

	public static Ball Ball { get { return Ball.instance; } }
	public static Lanlara.ToyEngine Toy { get { return DorroRix.GameController.instance.toy; } }

	public static void UntilPlaying() { GameRun.Until(() => Ball != null && Ball.Phase == 2); }

	/// <summary>Takes the gems off the path, so only turns and jumps score.</summary>
	public static void NoGems()
	{
		foreach (Diamond gem in UnityEngine.Object.FindObjectsOfType<Diamond>()) gem.gameObject.SetActive(false);
	}
}
