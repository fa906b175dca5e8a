using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's own game data from the server's replies ("player": the commanders owned and the
/// primary one); OnPlayerDataUpdated tells the screens to redraw.
/// </summary>
public class OS_PlayerData
{
	static OS_PlayerData _instance;
	public static OS_PlayerData instance { get { return _instance ?? (_instance = new OS_PlayerData()); } }
	public static event Action OnPlayerDataUpdated;

	public string primaryCommanderInventoryId = string.Empty;
	public List<OS_PD_CommanderInfo> inventoryCommanders = new List<OS_PD_CommanderInfo>();

	public void syncData(Hashtable r)
	{
		Hashtable player = r["player"] as Hashtable;
		if (player == null) return;
		primaryCommanderInventoryId = player.getString("primary_commander_inventory_id");
		ArrayList commanders = player["commanders"] as ArrayList;
		if (commanders != null)
		{
			inventoryCommanders.Clear();
			foreach (object c in commanders) inventoryCommanders.Add(new OS_PD_CommanderInfo((Hashtable)c));
		}
		if (OnPlayerDataUpdated != null) OnPlayerDataUpdated();
	}

	public OS_PD_CommanderInfo getCommander(string inventoryId)
	{
		return inventoryCommanders.Find(c => c.inventory_id == inventoryId);
	}
}
