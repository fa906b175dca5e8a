// Stand-in for UnityEngine's static services: Time, Debug, Input, Screen, SystemInfo, Application, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Time
	{
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Always one frame step (0.02 s here), whereas Unity measures the real time that passed.
		/// </summary>
		public static float unscaledDeltaTime { get { return EngineHost.frameStep; } }
		public static float fixedDeltaTime = EngineHost.frameStep;
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void advance()
		{
			frameCount++;
			deltaTime = EngineHost.frameStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += EngineHost.frameStep;
		}
		internal static void reset() { deltaTime = 0; time = 0; timeScale = 1; realtimeSinceStartup = 0; frameCount = 0; levelLoadTime = 0; }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true here, whereas Unity gives false in a player that is not a development build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { if (EngineHost.verbose) EngineHost.output("[log] " + message); }
		public static void Log(object message, Object context) { Log(message); }
		/// <summary>
		/// Warnings go through Log and print with the [log] prefix, unlike Unity, which keeps them
		/// apart as warnings.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarning(object message, Object context) { Log(message); }
		public static void LogError(object message)
		{
			EngineHost.errors.Add(message + "");
			if (EngineHost.verbose) EngineHost.output("[error] " + message);
		}
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>Host API: a key pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		/// <summary>
		/// Gives the same value as GetAxis here, whereas in Unity GetAxis is smoothed and
		/// GetAxisRaw is not.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		/// <summary>Host API: holds an axis (a swipe is an axis held for one frame).</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		static readonly HashSet<string> releaseAtEndOfFrame = new HashSet<string>();
		/// <summary>Host API: sets an axis for the next frame only.</summary>
		public static void PulseAxis(string name, float value) { axes[name] = value; releaseAtEndOfFrame.Add(name); }
		internal static void endFrame()
		{
			foreach (string name in releaseAtEndOfFrame) axes[name] = 0f;
			releaseAtEndOfFrame.Clear();
			keysDown.Clear();
		}
		internal static void reset() { axes.Clear(); releaseAtEndOfFrame.Clear(); keysDown.Clear(); }
	}

	public struct Resolution { public int width, height, refreshRate; }

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "stand-in-device-0001";
		public static string operatingSystem { get { return Application.platform == RuntimePlatform.Android ? "Android OS 9 / API-28" : "iPhone OS 12.0"; } }
		public static string deviceModel = "stand-in phone";
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version = "1.0.0";
		public static string persistentDataPath { get; private set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }
		/// <summary>URLs the game opened, for the host and the tests to read.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		internal static void reset(string dataFolder)
		{
			persistentDataPath = dataFolder;
			Directory.CreateDirectory(dataFolder);
			loadedLevel = -1;
			loadedLevelName = null;
			openedURLs.Clear();
			quitRequested = false;
		}

		public static void LoadLevel(int index) { EngineHost.requestLoad(index); }
		public static void LoadLevel(string name) { EngineHost.requestLoad(EngineHost.sceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.requestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.requestLoad(EngineHost.sceneIndex(name)); }
		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			EngineHost.output("[open url] " + url);
		}
		/// <summary>
		/// Only sets quitRequested and prints a line, so the program goes on, unlike a Unity
		/// player, which closes.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
			EngineHost.output("[quit]");
		}
	}

	/// <summary>Kept in memory and written to a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void load()
		{
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
		}
		/// <summary>
		/// Each change is written to the file at once, whereas Unity writes PlayerPrefs to disk on
		/// Save or on quit.
		/// </summary>
		static void set(string key, object value) { values[key] = JsonSerializer.SerializeToElement(value); Save(); }

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		/// <summary>
		/// A float stored with SetFloat that serializes as a whole number, such as 2f written as 2,
		/// passes TryGetInt32 and is returned here, where Unity would give the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
		public static void Save()
		{
			if (Application.persistentDataPath != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}
}
