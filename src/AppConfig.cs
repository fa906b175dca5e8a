/// <summary>
/// Build switches of the game: server mode, level loading and validation, and shared constants.
/// </summary>
public static class AppConfig
{
	public static bool DEV_SERVER_MODE = false;
	public static bool STAGE_SERVER_MODE = false;
	public static bool isSandBox = false;
	public static bool useExpansion = false;
	public static bool overrideMaintenance = false;
	public static bool skipHealthCheck = false;
	public static bool skipRemoteValidation = false;
	public static bool forceUseBuiltinLevel = false;
	public static bool ignoreLevelCache = false;

	public const string kScoreFormat = "#,0";
	public const int MAX_PET_INDEX = 5;
	public const string IXVOVAN_URL_GS_LOG = "gslog";
	public const string ERR_REMOTE_FB_AUTH_FAIL = "ERR_REMOTE_FB_AUTH_FAIL";
}
