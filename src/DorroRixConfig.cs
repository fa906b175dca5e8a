using UnityEngine;

/// <summary>
/// Server addresses and keys of one game, read from the settings asset named by DorroRixSettings.
/// </summary>
public class DorroRixConfig : ScriptableObject
{
	public string live_server;
	public string dev_server;
	public string sig_key;
	public string app_id;
}
