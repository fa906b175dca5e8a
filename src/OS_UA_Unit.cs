/// <summary>
/// A unit of the level data's unit table and what unlocks it.
/// </summary>
public class OS_UA_Unit
{
	public string unit_id;
	public string unit_name;
	public string unlock_condition;
	public int unlock_coindition_val;

	public string getShopPortraitSprite()
	{
		return string.Format("u_{0}_shop", unit_id);
	}
}
