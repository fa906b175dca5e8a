using System.Collections;
using UnityEngine;

/// <summary>
/// The EULA from the server's notice check ("eula": ver, ...) and which version the player agreed
/// to, kept in PlayerPrefs.
/// </summary>
public static class EULAstatManager
{
	public static Hashtable eula;
	const string K_AGREED_VER = "DF_EULA_AGREED_VER";

	static string currentVer { get { return eula == null ? string.Empty : eula.getString("ver") ?? string.Empty; } }

	public static bool shouldShowEULA()
	{
		return eula != null && !isEulaAgreed();
	}

	public static bool isEulaAgreed()
	{
		return PlayerPrefs.GetString(K_AGREED_VER, string.Empty) == currentVer;
	}

	public static void setEulaAgreed(bool agreed)
	{
		if (agreed) PlayerPrefs.SetString(K_AGREED_VER, currentVer);
		else PlayerPrefs.DeleteKey(K_AGREED_VER);
		PlayerPrefs.Save();
	}
}
