// Stand-in for the Android Native plugin (Stan's Assets): Google Play sign-in and friends, the Facebook
// wrapper SPFacebook, immersive mode, notifications, toast and share. Sign-in signs in the local
// player that the host or a test names in `localPlayer`, else fails; other calls are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	static bool destroyed;
	public static T instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
				destroyed = false;
			}
			return _instance;
		}
	}
	public static T Instance { get { return instance; } }
	public static bool IsDestroyed { get { return destroyed || !_instance; } }
	protected virtual void OnDestroy() { destroyed = true; }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public bool enabledMode;
	public void EnableImmersiveMode() { enabledMode = true; }
}

/// <summary>The Google Play player the stand-in signs in.</summary>
public class GooglePlayerTemplate
{
	public string playerId, name, iconImageUrl;
	public GooglePlayerTemplate(string playerId, string name) { this.playerId = playerId; this.name = name; iconImageUrl = ""; }
}

public class GooglePlayResult
{
	public string response;
	public bool IsSucceeded { get { return response == "SUCCESS"; } }
}
public class GP_LeaderboardResult : GooglePlayResult { }
public class GP_AchievementResult : GooglePlayResult { }
public class GooglePlayGiftRequestResult : GooglePlayResult { }
public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public string code;
}
public class GPGameRequest { }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	/// <summary>Host API: the player that Connect signs in (null: sign-in fails).</summary>
	public static GooglePlayerTemplate localPlayer;
	public static Action ActionPlayerConnected = delegate { };
	public static Action ActionPlayerDisconnected = delegate { };
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	public void Connect()
	{
		// Sign-in finishes inside this call and fires its actions before returning, unlike Google
		// Play sign-in, which reports its result later.
		var result = new GooglePlayConnectionResult { IsSuccess = localPlayer != null, code = localPlayer != null ? "SUCCESS" : "SIGN_IN_REQUIRED" };
		GooglePlayManager.Instance.player = localPlayer;
		GooglePlayManager.Instance.currentAccount = localPlayer?.name;
		if (result.IsSuccess) ActionPlayerConnected();
		ActionConnectionResultReceived(result);
	}
	public void Disconnect()
	{
		GooglePlayManager.Instance.player = null;
		ActionPlayerDisconnected();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	/// <summary>Host API: the signed-in player's Google friends.</summary>
	public static readonly List<GooglePlayerTemplate> localFriends = new List<GooglePlayerTemplate>();
	public GooglePlayerTemplate player;
	public string currentAccount;
	public List<string> friendsList = new List<string>();

	public static Action<GP_AchievementResult> ActionAchievementUpdated = delegate { };
	public static Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
	public static Action<GooglePlayResult> ActionScoresListLoaded = delegate { };
	public static Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived = delegate { };
	public static Action<List<GPGameRequest>> ActionPendingGameRequestsDetected = delegate { };
	public static Action<List<GPGameRequest>> ActionGameRequestsAccepted = delegate { };
	public static Action<string> ActionOAuthTokenLoaded = delegate { };
	public static Action<List<string>> ActionAvailableDeviceAccountsLoaded = delegate { };
	public static Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };
	public static Action<GooglePlayResult> ActionFriendsListLoaded = delegate { };

	public void LoadFriends()
	{
		friendsList = player == null ? new List<string>() : localFriends.ConvertAll(f => f.playerId);
		ActionFriendsListLoaded(new GooglePlayResult { response = player == null ? "SIGN_IN_REQUIRED" : "SUCCESS" });
	}
	public GooglePlayerTemplate GetPlayerById(string id) { return localFriends.Find(f => f.playerId == id); }
}

/// <summary>Records notifications; there is no Android notification centre.</summary>
public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();
	public int ScheduleLocalNotification(int id, string title, string message, int seconds)
	{
		scheduled[id] = title + ": " + message + " in " + seconds + "s";
		return id;
	}
	public void CancelLocalNotification(int id, bool clearFromPrefs) { scheduled.Remove(id); }
}

public class AndroidToast
{
	/// <summary>
	/// Writes the text to the host output instead of showing an Android toast.
	/// </summary>
	public static void ShowToastNotification(string text, int duration) { EngineHost.output("[toast] " + text); }
}

public class SPAndroidShare : SA_Singleton<SPAndroidShare>
{
	public static void ShareFile(string path, string title, string body) { EngineHost.output("[share] " + title + ": " + body + " (" + path + ")"); }
}

/// <summary>No expansion files here: there is nothing to fetch.</summary>
public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath() { return null; }
	public static string GetMainOBBPath(string expansionFilePath) { return null; }
	public static string GetPatchOBBPath(string expansionFilePath) { return null; }
	public static void FetchOBB() { }
}

public static class DisplayMetricsAndroid
{
	public static float Density { get { return Screen.dpi / 160f; } }
}
