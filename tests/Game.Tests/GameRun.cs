// Starts the game as the example host does: a fresh engine with its own save folder and the
// host's scenes registered. The engine is one per process, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameRun
{
	public static void Start(int scene = 0)
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Scenes.Register();
		EngineHost.LoadScene(scene);
	}
}
