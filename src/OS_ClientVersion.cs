using UnityEngine;

/// <summary>
/// The version of this client, sent with server requests and compared with the reviewed version.
/// </summary>
public class OS_ClientVersion
{
	static OS_ClientVersion _instance;
	public static OS_ClientVersion instance { get { return _instance ?? (_instance = new OS_ClientVersion()); } }

	public string ClientVersion { get { return Application.version; } }
}
