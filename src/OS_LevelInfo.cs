/// <summary>
/// One stage of a battle area.
/// </summary>
public class OS_LevelInfo
{
	public string Level_id;
	public string Level_name;
	public string Area_id;
}
