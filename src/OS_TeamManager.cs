using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's VS team: the active mission team's commander and units, in as many slots as the
/// player has (up to maxSlotCnt); and how the next round starts.
/// </summary>
public class OS_TeamManager
{
	public class Team
	{
		public List<OS_TeamMemberCommander> commanders = new List<OS_TeamMemberCommander>();
		public List<OS_TeamMemberUnit> units = new List<OS_TeamMemberUnit>();
		public int totalSlotCnt;
	}

	public enum FILL_MODE { manual, auto }

	static OS_TeamManager _instance;
	public static OS_TeamManager instance { get { return _instance ?? (_instance = new OS_TeamManager()); } }
	/// <summary>
	/// Every change of the team arrives with the player's data, whose update the screens also hear.
	/// </summary>
	public static event Action OnTeamChanged;

	public const int maxSlotCnt = 8;
	public bool isRevenge;
	public bool isVSMode;
	public FILL_MODE teamFillMode = FILL_MODE.manual;

	public Team myTeam
	{
		get
		{
			Team team = new Team { totalSlotCnt = OS_PlayerData.instance.teamSlotCnt };
			OS_MissionTeamInfo active = OS_PlayerData.instance.mission_team.getActiveTeam();
			if (active == null) return team;
			team.commanders.Add(new OS_TeamMemberCommander { pd = OS_PlayerData.instance.getCommander(active.commander_inventory_id) });
			team.units.AddRange(active.units.Select(u => new OS_TeamMemberUnit { unit_id = u }));
			return team;
		}
	}

	public bool canAddTeamSlot()
	{
		return OS_PlayerData.instance.teamSlotCnt < maxSlotCnt;
	}

	/// <summary>
	/// The team changes only through the mission team screens, which send each change at once, so
	/// nothing is left to send here.
	/// </summary>
	public void syncMyTeamToServerIfNeeded()
	{
	}

	public void setStartModeVS()
	{
		isVSMode = true;
	}
}
