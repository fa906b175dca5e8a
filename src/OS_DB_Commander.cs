/// <summary>
/// A commander's entry in the level data's commander table.
/// </summary>
public class OS_DB_Commander
{
	public string commander_id;
	public string commander_name;
	public string faceSprite;
	public string special_skill;
	public int star_level;
	public float life;
	public float cp;
	public float attack_power;
	public int unit_count;
	public float skill_val;
	public int max_level;
}
