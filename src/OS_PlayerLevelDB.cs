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
}
