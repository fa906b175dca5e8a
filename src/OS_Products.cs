using System.Collections;
using System.Linq;

/// <summary>
/// The product prices from the server's item table ("instructor": one price per instructor bought).
/// </summary>
public class OS_Products
{
	[System.Serializable]
	public class PriceList
	{
		public OS_PR_Price[] prices = new OS_PR_Price[0];
	}

	static OS_Products _instance;
	public static OS_Products instance { get { return _instance ?? (_instance = new OS_Products()); } }

	public PriceList instructorPrices = new PriceList();

	public void syncData(Hashtable items)
	{
		ArrayList list = items["instructor"] as ArrayList;
		if (list != null) instructorPrices.prices = list.ToArray().Select(p => Prime31.Json.decodeObject<OS_PR_Price>(p)).ToArray();
	}
}
