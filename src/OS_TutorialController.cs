using UnityEngine;

/// <summary>
/// Runs the tutorial scene; quitting it counts the tutorial as done.
/// </summary>
public class OS_TutorialController : MonoBehaviour
{
	public static OS_TutorialController instance;
	public string titleScene = "title";

	void Awake()
	{
		instance = this;
	}

	public void onQuitTutorial()
	{
		PlayerPrefs.SetInt(OS_GameUtil.K_TUTORIAL_DONE, 1);
		PlayerPrefs.Save();
	}
}
