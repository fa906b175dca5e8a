/*
 * On Start, writes the in-stock count for item_id, looked up by the enum name as a string, into
 * lblQty.
 */
using UnityEngine;

public class ShopItemQtyInStock : MonoBehaviour {

    public EquipTag.ITEM_TAG item_id;
    public UILabel lblQty;

    // Use this for initialization
    void Start()
    {
        onNeedUpdateContents();
    }

    void onNeedUpdateContents()
    {
        lblQty.text = GameStatManager.get_item_inStockCount(item_id.ToString()).ToString();
    }
}
