/*
 * One tab per battle area: shows the area name, shows a lock icon while the area is locked
 * (refreshed on each stage-clear update), and turns itself on when it holds the area of the
 * recently played level.
 */
using UnityEngine;

public class UI_BattelAreaTab : MonoBehaviour {
	public int battleAreaIndex;
	public UISprite lockIcon;


	void OnEnable()
	{
		OS_PlayerStageClearLogManager.OnStageClearLogUpdated += HandleOnStageClearLogUpdated;

	}
	void OnDisable()
	{
		OS_PlayerStageClearLogManager.OnStageClearLogUpdated -= HandleOnStageClearLogUpdated;
	}

	// Use this for initialization
	void Start () {
		GetComponentInChildren<UILabel>().text = OS_LevelResourceManager.instance.getAreaName(battleAreaIndex);
		HandleOnStageClearLogUpdated ();

		// Stays 0 when the recent level is unknown or its area is not listed, so tab 0 is then
		// selected.
		int playingStageIndex = 0;
		OS_LevelInfo recentPlayedStageInfo = OS_LevelResourceManager.instance.getLevelInfo(OS_PlayerData.instance.playerExtra.recently_played_level_id);
		
		int i=0;
		if(recentPlayedStageInfo != null)
		{
			foreach(OS_LevelAreaInfo area in OS_LevelResourceManager.instance.levelAreaInfos)
			{
				if(area.Area_id.Equals(recentPlayedStageInfo.Area_id))
				{
					playingStageIndex = i;
					break;
				}
				i++;
			}
		}
		if(playingStageIndex == battleAreaIndex)
		{
			this.GetComponent<UIToggle>().Set(true);
		}
	}

	void HandleOnStageClearLogUpdated ()
	{
		lockIcon.gameObject.SetActive(OS_LevelResourceManager.instance.levelAreaInfos[battleAreaIndex].unlocked == false);
	}
}
