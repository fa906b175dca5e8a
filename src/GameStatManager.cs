using System.Collections;

/// <summary>
/// The player's counts as the server reports them in the user table.
/// </summary>
public static class GameStatManager
{
	/// <summary>
	/// How many of an item the player holds, from the user's "items_in_stock" table.
	/// </summary>
	public static int get_item_inStockCount(string item)
	{
		Hashtable stock = GameProgressManager.GetInstance().User["items_in_stock"] as Hashtable;
		return stock != null && stock.ContainsKey(item) ? stock.getInt(item) : 0;
	}
}
