/*
 * On Start, shows the active level's name and replays its typewriter effect from the beginning.
 */
using UnityEngine;
using DorroRix;

public class UIPanelBlind : MonoBehaviour {

	public UILabel lblLevelName;
	// Use this for initialization
	void Start ()
	{
		lblLevelName.text = OS_LevelResourceManager.instance.activeLevelInfo.Level_name;
		lblLevelName.GetComponent<TypewriterEffect>().ResetToBeginning();
	}
}
