/// <summary>
/// Keeps the ad settings of the level data ("ads_config").
/// </summary>
public class BRANELORAdsServerConfig
{
	static BRANELORAdsServerConfig _instance;
	public static BRANELORAdsServerConfig instance { get { return _instance ?? (_instance = new BRANELORAdsServerConfig()); } }

	public object adsConfig;

	public void syncData(object level)
	{
		adsConfig = level.getObject("ads_config");
	}
}
