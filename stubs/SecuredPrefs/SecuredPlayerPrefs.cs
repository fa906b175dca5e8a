// Stand-in for SecuredPlayerPrefs and EPlayerPrefs, kept through PlayerPrefs (values are stored
// under their own key prefix; nothing is encrypted here).
using UnityEngine;

public static class SecuredPlayerPrefs
{
	static string secretKey;
	/// <summary>
	/// Here the key is only kept and never applied to values, unlike SecuredPlayerPrefs, which
	/// encrypts with it.
	/// </summary>
	public static void SetSecretKey(string key) { secretKey = key; }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt("secured." + key, value); }
	public static int GetInt(string key) { return GetInt(key, 0); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt("secured." + key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString("secured." + key, value); }
	public static string GetString(string key) { return GetString(key, ""); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString("secured." + key, defaultValue); }
	public static void Save() { PlayerPrefs.Save(); }
}

public static class EPlayerPrefs
{
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt("e." + key, value); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt("e." + key, defaultValue); }
	public static void Save() { PlayerPrefs.Save(); }
}
