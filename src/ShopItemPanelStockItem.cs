/*
 * Each time the object is enabled, refreshes the price display for the stock item at item_index.
 * It shows the icon for the item's price type and the price times the quantity from KKHomeManager,
 * then makes the price panel visible whether or not the budget covers it.
 */
using UnityEngine;

public class ShopItemPanelStockItem : MonoBehaviour {

    public int item_index;


    public UILabel nextLevelToBuy;
    public UIDragPanelContents panelPrice;
    public UILabel lblPrice;
    public UISprite[] priceTypeIcons;

    public UIImageButton btnUpgrade;

    public UILabel upgradeTitle;

    // Use this for initialization
    void OnEnable()
    {

        onNeedUpdateContents();
    }
    void Start()
    {
        
    }

    /// <summary>
    /// Tests the budget against the single unit price, not the total multiplied by getPurchaseQty.
    /// </summary>
    bool isAffordable(){

        GameProgressManager.PRICE_TYPE _priceType = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, item_index);
        int _price = GameProgressManager.GetInstance().getItemPrice(item_index);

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
        GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items,item_index);
        print(" ************** pricetype:"+priceType);
		
        // Type 0 leaves the icons as they are; any other value shows only the icon at that value
        // minus one, e.g. type 2 shows priceTypeIcons[1].
        if(priceType == 0){
            return;
        }
        for (int i = 0; i < priceTypeIcons.Length; i++)
        {
            priceTypeIcons[i].gameObject.SetActive(false);
        }

        priceTypeIcons[(int)priceType-1].gameObject.SetActive(true);
    }

    void setPriceText(){

        // For example, a price of 300 with a quantity of 3 shows 900 in kScoreFormat.
        int _price = GameProgressManager.GetInstance().getItemPrice(item_index) * KKHomeManager.instance.getPurchaseQty();


        lblPrice.text = _price.ToString(AppConfig.kScoreFormat);
    }

}
