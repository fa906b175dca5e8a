using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's own game data from the server's replies ("player": the commanders owned and the
/// primary one, the units, the mission teams and the extras); OnPlayerDataUpdated tells the screens
/// to redraw.
/// </summary>
public class OS_PlayerData
{
	/// <summary>
	/// The player's mission teams and which one is active.
	/// </summary>
	public class MissionTeams
	{
		public string active_team_id = string.Empty;
		public List<OS_MissionTeamInfo> teams = new List<OS_MissionTeamInfo>();

		public bool isActiveTeam(OS_MissionTeamInfo team)
		{
			return team != null && team.mission_team_id == active_team_id;
		}

		public OS_MissionTeamInfo getActiveTeam()
		{
			return teams.Find(isActiveTeam);
		}
	}

	public class PlayerExtra
	{
		public string recently_played_level_id = string.Empty;
	}

	static OS_PlayerData _instance;
	public static OS_PlayerData instance { get { return _instance ?? (_instance = new OS_PlayerData()); } }
	public static event Action OnPlayerDataUpdated;

	public string primaryCommanderInventoryId = string.Empty;
	public OS_PD_CommanderInfo[] inventoryCommanders = new OS_PD_CommanderInfo[0];
	public List<OS_PD_UnitLevel> units = new List<OS_PD_UnitLevel>();
	public MissionTeams mission_team = new MissionTeams();
	public PlayerExtra playerExtra = new PlayerExtra();
	public int teamSlotCnt;

	public void syncData(Hashtable r)
	{
		Hashtable player = r["player"] as Hashtable;
		if (player == null) return;
		primaryCommanderInventoryId = player.getString("primary_commander_inventory_id");
		ArrayList commanders = player["commanders"] as ArrayList;
		if (commanders != null) inventoryCommanders = commanders.Cast<Hashtable>().Select(c => new OS_PD_CommanderInfo(c)).ToArray();
		ArrayList unitRows = player["units"] as ArrayList;
		if (unitRows != null) units = unitRows.Cast<Hashtable>().Select(u => new OS_PD_UnitLevel(u)).ToList();
		Hashtable teams = player["mission_team"] as Hashtable;
		if (teams != null)
		{
			mission_team.active_team_id = teams.getString("active_team_id");
			mission_team.teams = ((ArrayList)teams["teams"]).Cast<Hashtable>().Select(t => new OS_MissionTeamInfo(t)).ToList();
		}
		Hashtable extra = player["player_extra"] as Hashtable;
		if (extra != null) playerExtra.recently_played_level_id = extra.getString("recently_played_level_id");
		if (player.ContainsKey("team_slot_cnt")) teamSlotCnt = player.getInt("team_slot_cnt");
		if (OnPlayerDataUpdated != null) OnPlayerDataUpdated();
	}

	public OS_PD_CommanderInfo getCommander(string inventoryId)
	{
		return Array.Find(inventoryCommanders, c => c.inventory_id == inventoryId);
	}

	/// <summary>
	/// The player's record of a unit, or null when the player has not unlocked it.
	/// </summary>
	public OS_PD_UnitLevel getUnit(string unit_id)
	{
		return units.Find(u => u.unit_id == unit_id);
	}
}
