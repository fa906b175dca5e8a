/*
 * Builds a held unit from a server row and computes its effective stats on demand. Each read goes
 * back through OS_PlayerData for the primary commander, so a new primary or special level shows at
 * once without rebuilding the unit.
 */
using System.Collections;

/// <summary>
/// A unit the player holds: its level in each upgrade category ("levels") and the upgrades under way
/// ("upgrade_ends", Unix seconds). The primary commander's special level adds to every effective level.
/// </summary>
public class OS_PD_UnitLevel
{
	public string unit_id;
	public Hashtable unit_level;
	public OS_UnitLevelCounter counter_unit_count, counter_attack_power, counter_moving_speed, counter_defense, counter_attack_range, counter_fire_speed;

	public OS_PD_UnitLevel(Hashtable u)
	{
		unit_id = u.getString("unit_id");
		unit_level = (Hashtable)u["levels"];
		// A row without upgrade_ends gets an empty table, so no counter gets an end time.
		Hashtable ends = u["upgrade_ends"] as Hashtable ?? new Hashtable();
		counter_unit_count = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock);
		counter_attack_power = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power);
		counter_moving_speed = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed);
		counter_defense = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense);
		counter_attack_range = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range);
		counter_fire_speed = counter(ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed);
	}

	static OS_UnitLevelCounter counter(Hashtable ends, OS_PR_Unit.OS_PR_UNIT_CATEGORY category)
	{
		OS_UnitLevelCounter c = new OS_UnitLevelCounter();
		// Keys are the category enum's names, such as "upgrade_defense"; an absent key leaves end
		// unset.
		if (ends.ContainsKey(category.ToString())) c.end = BRANELORSysUtil.UnixTimeStampToDateTime(ends.getDouble(category.ToString()));
		return c;
	}

	public OS_UA_Unit db { get { return OS_UnitAbilityManager.instance.getUnit(unit_id); } }

	float effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY category)
	{
		OS_PD_CommanderInfo primary = OS_PlayerData.instance.getCommander(OS_PlayerData.instance.primaryCommanderInventoryId);
		// A category missing from levels counts as 0, and a missing primary adds 0; e.g. attack
		// power level 3 with a primary at special level 2 gives 5.
		return (unit_level.ContainsKey(category.ToString()) ? unit_level.getInt(category.ToString()) : 0) + (primary == null ? 0 : primary.SpecialLevelEffective);
	}

	/// <summary>
	/// Both addends are whole numbers, so the cast loses nothing.
	/// </summary>
	public int UnitCountEffective { get { return (int)effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock); } }
	public float aAttackPowerEffective { get { return effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power); } }
	public float aMovingSpeedEffective { get { return effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed); } }
	public float aDefenseEffective { get { return effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense); } }
	public float aAttackRangeEffective { get { return effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range); } }
	public float aFireSpeedEffective { get { return effective(OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed); } }

	public string getUnitLevelReadable(float level)
	{
		// The 0.# format keeps at most one decimal: 2.46 gives "Lv.2.5", 3 gives "Lv.3".
		return "Lv." + level.ToString("0.#");
	}
}
