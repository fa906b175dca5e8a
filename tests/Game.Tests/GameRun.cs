// Starts the game as the example host does: a fresh engine with its own save folder, the host's
// scenes registered, and the game server stand-in on the settings' address. The engine is one per
// process, so tests run one at a time.
using System;
using System.IO;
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
		Restart(scene, saved);
	}

	static string data;

	/// <summary>The program started again on the same device.</summary>
	public static void Restart(int scene, Action saved = null)
	{
		EngineHost.Reset(data);
		Host.actions.Clear();
		saved?.Invoke();
		Scenes.Register();
		EngineHost.LoadScene(scene);
	}

	public static GameServer.Server Server()
	{
		var server = new GameServer.Server("127.0.0.1:18080");
		server.Start();
		return server;
	}

	/// <summary>Runs frames, playing the queued player actions, until the condition holds.</summary>
	public static void Until(Func<bool> condition, float seconds = 30f)
	{
		Assert.True(EngineHost.RunUntil(() => { Host.Frame(); return condition(); }, seconds), "timed out");
	}

	/// <summary>A guest signed in on an earlier start, as OSLoginSession saves it.</summary>
	public static void SavedGuest(string uid)
	{
		new OSLoginSession().setSession(uid, "Guest000001", "", OS_LoginManager.LOGIN_TYPE.guest, true);
	}
}
