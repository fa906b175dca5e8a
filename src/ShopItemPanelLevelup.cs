/*
 * Declares references for an upgrade panel, but every method body is empty, so Start leaves the
 * labels, price icons, button and panel untouched.
 */
using UnityEngine;

public class ShopItemPanelLevelup : MonoBehaviour {

    public UILabel nextLevelToBuy;
    public UILabel currentLevel;
    public UIDragPanelContents panelPrice;
    public UILabel lblPrice;
    public UISprite[] priceTypeIcons;

    public UIImageButton btnUpgrade;

    public UILabel upgradeTitle;

    public UIPanel panelUpgradeInfo;

    int activePlaneIndex;



    // Use this for initialization
    void Start()
    {

    }

    void onNeedUpdateContents()
    {

    }

    void setPriceIcon(){

    }


    void setPriceText(){
    }




}
