/// <summary>
/// One price of the product table: the money type's name and the amount.
/// </summary>
[System.Serializable]
public class OS_PR_Price
{
	public string buy_money_type;
	public int buy_price;
}
