using UnityEngine;

/// <summary>
/// Server addresses and keys of one game, read from the settings asset named by DorroRixSettings.
/// </summary>
public class DorroRixConfig : ScriptableObject
{
	public string live_server;
	public string dev_server;
	public string sig_key;
	/// <summary>The key of the names and picture addresses that the server's replies encrypt.</summary>
	public string crypt_key;
	public string app_id;
}
