/*
 * syncData must run first: it decodes instructor rows into typed prices and keeps unit price rows
 * as raw tables, which getUnitUpgradePrice scans on each call; before that, both lists are empty.
 */
using System.Collections;
using System.Linq;

/// <summary>
/// The product prices from the server's item table ("instructor": one price per instructor bought;
/// "unit_prices": a unit's price per category and level).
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
	ArrayList unitPrices = new ArrayList();

	public void syncData(Hashtable items)
	{
		ArrayList list = items["instructor"] as ArrayList;
		// A reply without an "unit_prices" list keeps the rows from the previous sync; the same
		// holds for "instructor" below.
		if (items["unit_prices"] is ArrayList) unitPrices = (ArrayList)items["unit_prices"];
		if (list != null) instructorPrices.prices = list.ToArray().Select(p => Prime31.Json.decodeObject<OS_PR_Price>(p)).ToArray();
	}

	public OS_PR_Price getUnitUpgradePrice(string unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY category, int level)
	{
		// Compares the enum's name, so upgrade_defense needs a row whose category is
		// "upgrade_defense"; the first match wins, filling only the complete fields.
		foreach (Hashtable p in unitPrices)
			if (p.getString("unit_id") == unit_id && p.getString("category") == category.ToString() && p.getInt("level") == level)
				return new OS_PR_Price { complete_money_type = BRANELORSysUtil.ToPriceType(p.getString("complete_money_type")), complete_price = p.getInt("complete_price") };
		return null;
	}
}
