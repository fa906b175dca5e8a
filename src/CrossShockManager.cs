/// <summary>
/// Keeps the cross-promotion table of the level data ("cross_shock").
/// </summary>
public class CrossShockManager
{
	static CrossShockManager _instance;
	public static CrossShockManager instance { get { return _instance ?? (_instance = new CrossShockManager()); } }

	public object crossShock;

	public void syncData(object level)
	{
		crossShock = level.getObject("cross_shock");
	}
}
