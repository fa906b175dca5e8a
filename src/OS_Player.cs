/// <summary>
/// The signed-in player as the social layer knows them.
/// </summary>
public class OS_Player
{
	static OS_Player _instance;
	public static OS_Player instance { get { return _instance ?? (_instance = new OS_Player()); } }

	public string uid = string.Empty;
	public string name = string.Empty;
	public string profile_url = string.Empty;
	/// <summary>The player level that the reputation score has reached in the level data's table.</summary>
	public int level { get { return OS_PlayerLevelDB.instance.getLevel(GameProgressManager.GetInstance().ReputationLevelScore); } }
}
