using UnityEngine;

/// <summary>
/// One list of the team set-up: the player's commanders, mission teams, the units or the battle
/// areas, one cell of cellPrefab under grid for each, named for its entry ("commander 2", "team t1",
/// "unit u01", "area 0"). Filled when it starts and again when the player data changes, which adds
/// the entries that came since.
/// </summary>
public class UIPanelTeamList : MonoBehaviour
{
	public enum LIST { commanders, teams, units, areas }

	public LIST list;
	public UIGrid grid;
	public GameObject cellPrefab;

	void OnEnable()
	{
		OS_PlayerData.OnPlayerDataUpdated += fill;
	}

	void OnDisable()
	{
		OS_PlayerData.OnPlayerDataUpdated -= fill;
	}

	void Start()
	{
		fill();
	}

	void fill()
	{
		GameObject cell;
		switch (list)
		{
			case LIST.commanders:
				foreach (OS_PD_CommanderInfo pd in OS_PlayerData.instance.inventoryCommanders)
					if ((cell = addCell("commander " + pd.inventory_id)) != null) cell.GetComponent<OSUI_TeamMemberListCommanderCell>().load(pd.inventory_id);
				break;
			case LIST.teams:
				foreach (OS_MissionTeamInfo info in OS_PlayerData.instance.mission_team.teams)
					if ((cell = addCell("team " + info.mission_team_id)) != null) cell.GetComponent<OSUI_TeamMemberListTeamCell>().load(info);
				break;
			case LIST.units:
				foreach (string unit in OS_UnitAbilityManager.instance.ally_units)
					if ((cell = addCell("unit " + unit)) != null) cell.GetComponent<OSUI_TeamMemberChangeUnitsCell>().load(unit);
				break;
			case LIST.areas:
				for (int area = 0; area < OS_LevelResourceManager.instance.levelAreaInfos.Count; area++)
					if ((cell = addCell("area " + area)) != null) cell.GetComponent<UI_BattelAreaTab>().battleAreaIndex = area;
				break;
		}
		grid.Reposition();
	}

	/// <summary>A new cell for the entry, or null when it has one already.</summary>
	GameObject addCell(string name)
	{
		if (grid.transform.Find(name) != null) return null;
		GameObject cell = NGUITools.AddChild(grid.gameObject, cellPrefab);
		cell.name = name;
		return cell;
	}
}
