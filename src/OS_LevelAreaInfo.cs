using System.Collections.Generic;

/// <summary>
/// A battle area of the level data and its stages; it is unlocked while the player may play it.
/// </summary>
public class OS_LevelAreaInfo
{
	public string Area_id;
	public string Area_name;
	public List<OS_LevelInfo> levels = new List<OS_LevelInfo>();
	public bool unlocked;
}
