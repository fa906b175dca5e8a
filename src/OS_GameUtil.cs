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
}
