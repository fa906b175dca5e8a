/*
 * Plays the show animation trigger only while the game is in tutorial.
 */
using UnityEngine;

public class UI_SkipTutorialCoach : MonoBehaviour {

	public void show()
	{
		if(OS_GameUtil.isTutorial())
		{
			GetComponent<Animator>().SetTrigger("show");
		}
	}
}
