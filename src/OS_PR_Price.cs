/// <summary>
/// One price of the product table: the money type's name and the amount; a unit's upgrade price
/// also names the money type and amount that complete it.
/// </summary>
[System.Serializable]
public class OS_PR_Price
{
	public string buy_money_type;
	public int buy_price;
	public GameProgressManager.PRICE_TYPE complete_money_type;
	public int complete_price;
}
