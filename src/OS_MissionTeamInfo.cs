using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One mission team of the player: its commander and its units.
/// </summary>
public class OS_MissionTeamInfo
{
	public string mission_team_id;
	public string mission_team_name;
	public string commander_inventory_id;
	public List<string> units;

	public OS_MissionTeamInfo(Hashtable t)
	{
		mission_team_id = t.getString("mission_team_id");
		mission_team_name = t.getString("mission_team_name");
		commander_inventory_id = t.getString("commander_inventory_id");
		units = ((ArrayList)t["units"]).Cast<string>().ToList();
	}
}
