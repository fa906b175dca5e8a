using UnityEngine;

/// <summary>
/// A shop cell; its type says which price list the cell's index reads.
/// </summary>
public class UIMCS_CellShopItem : MonoBehaviour
{
	public enum SHOP_ITEM_TYPE { items, stock_item }
}
