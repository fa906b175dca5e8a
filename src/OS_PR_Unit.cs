/// <summary>
/// A unit's product categories: its unlock and each upgrade.
/// </summary>
public class OS_PR_Unit
{
	public enum OS_PR_UNIT_CATEGORY { unlock, add_stock, upgrade_attack_power, upgrade_moving_speed, upgrade_defense, upgrade_attack_range, upgrade_fire_speed }
}
