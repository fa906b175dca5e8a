/// <summary>
/// Keeps the player level table of the level data ("player_level").
/// </summary>
public class OS_PlayerLevelDB
{
	static OS_PlayerLevelDB _instance;
	public static OS_PlayerLevelDB instance { get { return _instance ?? (_instance = new OS_PlayerLevelDB()); } }

	public object playerLevels;

	public void syncData(object level)
	{
		playerLevels = level.getObject("player_level");
	}

	/// <summary>The reputation at which a level starts; past the table's last level, the last level's.</summary>
	public int getLevelExp(int level)
	{
		int exp = 0;
		if (playerLevels != null)
			foreach (object row in (System.Collections.IEnumerable)playerLevels)
				if (row.getInt("level") <= level && row.getInt("exp") > exp) exp = row.getInt("exp");
		return exp;
	}

	/// <summary>The highest level whose exp the reputation has reached; level 1 before the table is known.</summary>
	public int getLevel(int exp)
	{
		int found = 1;
		if (playerLevels != null)
			foreach (object row in (System.Collections.IEnumerable)playerLevels)
				if (row.getInt("exp") <= exp && row.getInt("level") > found) found = row.getInt("level");
		return found;
	}
}
