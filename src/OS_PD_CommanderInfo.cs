using System;
using System.Collections;

/// <summary>
/// One commander the player owns: which commander it is and its progress.
/// </summary>
public class OS_PD_CommanderInfo
{
	/// <summary>
	/// A commander's special level upgrade finished (commander id, new level).
	/// </summary>
	public static event Action<string, float> OnCommanderSLUpgradeFinished;

	public string inventory_id;
	public string commander_id;
	public int level;
	public int exp;
	public int special_level;

	public OS_PD_CommanderInfo(Hashtable c)
	{
		inventory_id = c.getString("inventory_id");
		commander_id = c.getString("commander_id");
		level = c.getInt("level");
		exp = c.getInt("exp");
		special_level = c.getInt("special_level");
	}

	public OS_DB_Commander db { get { return OS_CommanderDB.instance.getDB(commander_id); } }

	public float SpecialLevelEffective { get { return special_level; } }
}
