/*
 * Shows one portrait for each unit in the active mission team. It refreshes in Start, and while
 * enabled on every player-data update or finished commander upgrade.
 */
using UnityEngine;

public class UIPanelTeamMissionUnits : MonoBehaviour {

	public UISprite[] unitPortraits;

	void OnEnable()
	{
		OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished;
	}

	void OnDisable()
	{
		OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
	}

	void HandleOnPlayerDataUpdated ()
	{
		updateContents();
	}

	/// <summary>
	/// The event's arguments are ignored; any finished upgrade triggers a full refresh.
	/// </summary>
	void HandleOnCommanderSLUpgradeFinished (string arg1, float arg2)
	{
		updateContents();
	}

	// Use this for initialization
	void Start () {
		updateContents();
	}
	
	void updateContents()
	{
		OS_MissionTeamInfo mission_team = OS_PlayerData.instance.mission_team.getActiveTeam();
		
		// Portraits beyond the team size are hidden: with 5 portraits and 3 units, indices 0–2
		// show and 3–4 hide.
		for(int i = 0; i < unitPortraits.Length; i++)
		{
			if(mission_team.units.Count > i)
			{
				unitPortraits[i].gameObject.SetActive(true);
				unitPortraits[i].spriteName = OS_UnitAbilityManager.instance.getUnit(mission_team.units[i]).getShopPortraitSprite();
			}
			else
			{
				unitPortraits[i].gameObject.SetActive(false);
			}
		}
	}
}
