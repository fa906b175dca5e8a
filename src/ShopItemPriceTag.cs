/*
 * Shows the price of one shop entry, chosen by itemType and index, whenever the object is enabled.
 * The price-type icon is switched on, the price label is filled, and the price panel is shown
 * whether or not the budget covers it. Unlike ShopItemPanelStockItem, it shows the unit price with
 * no quantity.
 */
using UnityEngine;

public class ShopItemPriceTag : MonoBehaviour {

    public UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType;
    public int index;

    public UIDragPanelContents panelPrice;
    public UILabel lblPrice;
    public UISprite[] priceTypeIcons;


    // Use this for initialization
    void OnEnable()
    {

        onNeedUpdateContents();
    }
    void Start()
    {

    }

    bool isAffordable()
    {

        GameProgressManager.PRICE_TYPE _priceType = GameProgressManager.GetInstance().getItemPriceType(itemType, index);
        // Types other than items and stock_item keep a price of 0; both listed types read
        // getItemPrice with the same index.
        int _price = 0;
        if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items){
			_price = GameProgressManager.GetInstance().getItemPrice(index);
		}
        else if (itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.stock_item)
        {
			_price = GameProgressManager.GetInstance().getItemPrice(index);
        }

        return KKHomeManager.instance.hasEnoughBudget(_price, _priceType);
    }

    void onNeedUpdateContents()
    {

        if (isAffordable())
        {
            setPriceIcon();
            setPriceText();

            panelPrice.gameObject.SetActive(true);
        }
        else
        {
            setPriceIcon();
            setPriceText();

            panelPrice.gameObject.SetActive(true);

        }
    }

    void setPriceIcon()
    {
        GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(itemType, index);

        // Type 0 returns before any icon is touched; other values index priceTypeIcons from zero,
        // so type 1 selects the first icon.
        if (priceType == 0)
        {
            return;
        }
        for (int i = 0; i < priceTypeIcons.Length; i++)
        {
            priceTypeIcons[i].gameObject.SetActive(false);
        }

        priceTypeIcons[(int)priceType - 1].gameObject.SetActive(true);
    }

    void setPriceText()
    {
        // Uses the same price choice as isAffordable, so other types show 0.
        int _price = 0;

        if (itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items)
        {
			_price = GameProgressManager.GetInstance().getItemPrice(index);
        }
        else if (itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.stock_item)
        {
			_price = GameProgressManager.GetInstance().getItemPrice(index);
        }
        lblPrice.text = _price.ToString(AppConfig.kScoreFormat);
    }

}
