using UnityEngine;

/// <summary>
/// A buy button showing a price and the icon of its money type (icons in PRICE_TYPE order after none).
/// </summary>
public class UIMCS_TimedUpgradePriceBtn : MonoBehaviour
{
	public UILabel lblPrice;
	public UISprite[] priceTypeIcons;
	public UILabel lblTitle;
	public UILabel lblSubTitle;

	public void setPrice(GameProgressManager.PRICE_TYPE priceType, int price)
	{
		lblPrice.text = price.ToString(AppConfig.kScoreFormat);
		for (int i = 0; i < priceTypeIcons.Length; i++)
			priceTypeIcons[i].gameObject.SetActive(i == (int)priceType - 1);
	}

	public void setPrice(GameProgressManager.PRICE_TYPE priceType, int price, string title, string subTitle)
	{
		setPrice(priceType, price);
		lblTitle.text = title;
		lblSubTitle.text = subTitle;
	}
}
