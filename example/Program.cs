// Host program: does what Unity does for this game. Starts the game server stand-in (unless
// --no-server; its players are kept in --server-data, by default "server-data" beside the save
// folder), loads build index 0 and runs frames, printing what the player would see.
//   dotnet run --project example -- [--seconds N] [--data DIR] [--server-data DIR] [--verbose] [--no-server]
//       [--google NAME] [--facebook NAME [--likes-page]] [--press HANDLER_OR_NAME[@SECONDS]] [--back] [--swipe left|right[@SECONDS]] [--steer CORNERS] [--wait SECONDS]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = 10f;
		bool server = true;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "save"), serverData = null;
		bool likesPage = false;
		var actions = new System.Collections.Generic.List<(string, string)>();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--seconds": seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture); break;
				case "--data": data = args[++i]; break;
				case "--server-data": serverData = args[++i]; break;
				case "--verbose": EngineHost.verbose = true; break;
				case "--no-server": server = false; break;
				case "--google":
					// The player's picture is a placeholder that the server stand-in serves.
					string id = "g-" + args[i + 1].ToLowerInvariant();
					GooglePlayConnection.localPlayer = new GooglePlayerTemplate(id, args[++i]) { iconImageUrl = "http://127.0.0.1:18080/img/" + id + ".png" };
					break;
				case "--facebook": SPFacebook.localUser = new SPFacebook.FacebookLocalUser { id = "fb-" + args[i + 1].ToLowerInvariant(), name = args[++i] }; break;
				case "--likes-page": likesPage = true; break;
				case "--back": actions.Add((args[i], "")); break;
				default: actions.Add((args[i], args[++i])); break;
			}
		}
		if (likesPage && SPFacebook.localUser != null) SPFacebook.localUser.likes.Add(Scenes.facebookPageId);
		serverData = serverData ?? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(data).TrimEnd(Path.DirectorySeparatorChar)), "server-data");
		using (GameServer.Server gameServer = server ? new GameServer.Server("127.0.0.1:18080", serverData) : null)
		{
			gameServer?.Start();
			EngineHost.Reset(data);
			EngineHost.output = line => Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,7:F2}s {1}", Time.time, line));
			foreach (var (option, value) in actions) Host.Parse(option, value);
			Scenes.Register();
			EngineHost.LoadScene(0);
			bool built = false;
			EngineHost.RunUntil(() => { if (built) Host.Frame(); built = true; return Application.quitRequested; }, seconds);
		}
		foreach (string error in EngineHost.errors) Console.Error.WriteLine("[error] " + error);
		return 0;
	}
}
