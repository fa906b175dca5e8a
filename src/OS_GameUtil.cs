using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Game rules shared by several screens.
/// </summary>
public static class OS_GameUtil
{
	public const string K_TUTORIAL_DONE = "DF_TUTORIAL_DONE";

	/// <summary>
	/// The tutorial starts until the player has finished it once.
	/// </summary>
	public static bool shouldStartTutorial()
	{
		return PlayerPrefs.GetInt(K_TUTORIAL_DONE, 0) == 0;
	}

	public static bool isTutorial()
	{
		return OS_TutorialController.instance != null;
	}

	/// <summary>
	/// A unit's overall level: the mean of its upgrade category levels.
	/// </summary>
	public static float getOverallLevel(Hashtable unit_level)
	{
		return unit_level.Count == 0 ? 0f : (float)unit_level.Values.Cast<object>().Average(v => int.Parse(v.ToString()));
	}

	public static string getUpgradeCategoryName(string unit_id, string category)
	{
		return TextManager.GetText("UPGRADE_CATEGORY_" + category);
	}
}
