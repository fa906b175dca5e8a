// The host's scenes: each builder puts the game's own components on GameObjects and wires their
// public fields as the scene file in the editor would. Registered by name in build order.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("intro", Intro);
		EngineHost.RegisterScene("splash", Splash);
	}

	static void Intro()
	{
		new GameObject("Intro").AddComponent<global::Intro>();
	}

	static void Splash()
	{
		new GameObject("splash");
	}
}
