// Host program: does what Unity does for this game. Loads build index 0 and runs frames, printing
// what the player would see.
//   dotnet run --project example -- [--seconds N] [--data DIR] [--verbose]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = 10f;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "save");
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--seconds": seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); break;
				case "--data": data = args[++i]; break;
				case "--verbose": EngineHost.verbose = true; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		EngineHost.Reset(data);
		EngineHost.output = line => Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,7:F2}s {1}", Time.time, line));
		Scenes.Register();
		EngineHost.LoadScene(0);
		EngineHost.RunUntil(() => Application.quitRequested, seconds);
		foreach (string error in EngineHost.errors) Console.Error.WriteLine("[error] " + error);
		return 0;
	}
}
