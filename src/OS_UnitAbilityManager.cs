using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The unit table of the level data ("units"); a unit is locked until the player holds a record of it.
/// </summary>
public class OS_UnitAbilityManager
{
	static OS_UnitAbilityManager _instance;
	public static OS_UnitAbilityManager instance { get { return _instance ?? (_instance = new OS_UnitAbilityManager()); } }

	public List<OS_UA_Unit> units = new List<OS_UA_Unit>();

	public IEnumerable<string> ally_units { get { return units.Select(u => u.unit_id); } }

	public void syncData(object level)
	{
		List<object> rows = level.getObject("units") as List<object>;
		if (rows == null) return;
		units = rows.Select(r => new OS_UA_Unit { unit_id = r.getString("unit_id"), unit_name = r.getString("unit_name"), unlock_condition = r.getString("unlock_condition"), unlock_coindition_val = r.getInt("unlock_coindition_val") }).ToList();
	}

	public OS_UA_Unit getUnit(string unit_id)
	{
		return units.Find(u => u.unit_id == unit_id);
	}

	public bool isLocked(string unit_id, OS_PD_UnitLevel pd_unit)
	{
		return pd_unit == null;
	}
}
