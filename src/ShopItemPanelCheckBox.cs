/*
 * On Start, sets the checkbox to whether GameProgressManager reports itemId as equipped; later
 * changes are not read back.
 */
using UnityEngine;

public class ShopItemPanelCheckBox : MonoBehaviour
{

    public UICheckbox checkbox;

    public EquipTag.ITEM_TAG itemId;

    // Use this for initialization
    void Start()
    {

        onNeedUpdateContents();
    }

    void onNeedUpdateContents()
    {

        checkbox.value = GameProgressManager.GetInstance().isItemEquipped(itemId);

    }
}
