using System.Collections.Generic;

/// <summary>
/// The commander table of the level data ("commanders") and the rules of a commander's stats: each
/// level adds a tenth of the base life, CP and attack power; each special level adds a unit and the
/// base skill value again.
/// </summary>
public class OS_CommanderDB
{
	static OS_CommanderDB _instance;
	public static OS_CommanderDB instance { get { return _instance ?? (_instance = new OS_CommanderDB()); } }

	public List<OS_DB_Commander> commanders = new List<OS_DB_Commander>();

	public void syncData(object level)
	{
		List<object> rows = level.getObject("commanders") as List<object>;
		if (rows == null) return;
		commanders.Clear();
		foreach (object row in rows)
			commanders.Add(new OS_DB_Commander
			{
				commander_id = row.getString("commander_id"),
				commander_name = row.getString("commander_name"),
				faceSprite = row.getString("face_sprite"),
				special_skill = row.getString("special_skill"),
				star_level = row.getInt("star_level"),
				life = row.getFloat("life"),
				cp = row.getFloat("cp"),
				attack_power = row.getFloat("attack_power"),
				unit_count = row.getInt("unit_count"),
				skill_val = row.getFloat("skill_val"),
				max_level = row.getInt("max_level"),
			});
	}

	public OS_DB_Commander getDB(string commander_id)
	{
		return commanders.Find(c => c.commander_id == commander_id);
	}

	static float growth(OS_PD_CommanderInfo pd)
	{
		return 1f + (pd.level - 1) * 0.1f;
	}

	public int getCommanderLevel(OS_PD_CommanderInfo pd) { return pd.level; }
	public float getCommanderLife(OS_PD_CommanderInfo pd) { return pd.db.life * growth(pd); }
	public float getCommanderCP(OS_PD_CommanderInfo pd) { return pd.db.cp * growth(pd); }
	public float getCommanderAttackPower(OS_PD_CommanderInfo pd) { return pd.db.attack_power * growth(pd); }
	public int getCommanderUnitCount(OS_PD_CommanderInfo pd) { return pd.db.unit_count + pd.special_level; }
	public float getCommanderSpecialSkillVal(OS_PD_CommanderInfo pd) { return pd.db.skill_val * (1 + pd.SpecialLevelEffective); }

	public string getCommanderSpecialLevelReadable(int specialLevel)
	{
		return "SL " + specialLevel;
	}

	public bool isFullLevelUp(OS_PD_CommanderInfo pd)
	{
		return pd.level >= pd.db.max_level;
	}

	/// <summary>
	/// The share (0 to 1) of the next level's experience, which is the level times 100.
	/// </summary>
	public float getCommanderLevelProgressPercentVal(OS_PD_CommanderInfo pd)
	{
		return isFullLevelUp(pd) ? 1f : UnityEngine.Mathf.Clamp01(pd.exp / (pd.level * 100f));
	}

	public bool isPrimaryCommander(OS_PD_CommanderInfo pd)
	{
		return pd != null && pd.inventory_id == OS_PlayerData.instance.primaryCommanderInventoryId;
	}
}
