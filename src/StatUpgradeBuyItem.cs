/*
 * Holds a price label, price-type icons and an item tag; isAffordable returns false and
 * onClickBuyItem just yields one frame.
 */
using UnityEngine;
using System.Collections;
public class StatUpgradeBuyItem : MonoBehaviour
{
    public UILabel lblPrice;
    public UISprite[] priceTypeIcons;

    public string itemTag;
    
	void Start () 
	{

    }

    bool isAffordable()
    {
        return false;
    }

    IEnumerator onClickBuyItem()
    {
        yield return null;
    }

}
