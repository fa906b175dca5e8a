using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 강사관리>강사추가에 대한 컨트롤 담당
/// </summary>
public class InstructorShopControl : MonoBehaviour
{
	/// <summary>
	/// 가격 라벨
	/// </summary>
	public UILabel[] lblQty;
	/// <summary>
	/// 구매 버튼
	/// </summary>
	public UIMCS_TimedUpgradePriceBtn btnBuy;
	/// <summary>
	/// 슬라이더 게이지
	/// </summary>
	public OS_UI_UpgradeSlider slider;
	public GameObject pnlNoMaxOnly;
	public GameObject pnlMaxOnly;
	/// <summary>
	/// 구입가능 최대갯수에 도달했는지 여부에 따른 ui 구성
	/// </summary>
	void Start()
	{
		// maxCount is the number of instructors already owned, so it also indexes the price of the
		// next one.
		int maxCnt = (int)OS_InstructorManager.instance.maxCount;
		// When full, the gauge is pinned at maxCnt of maxCnt and no price is read, since
		// prices[maxCnt] would be past the end.
		if (OS_InstructorManager.instance.isFullCnt())
		{
			slider.setValue(maxCnt, maxCnt, OS_Products.instance.instructorPrices.prices.Length);
			pnlNoMaxOnly.SetActive(false);
			pnlMaxOnly.SetActive(true);
		}
		else
		{
			pnlNoMaxOnly.SetActive(true);
			pnlMaxOnly.SetActive(false);

			for (int i = 0; i < lblQty.Length; i++)
			{
				lblQty[i].text = "+1";
			}

			// Reading prices[maxCnt] relies on isFullCnt() being false here; the entry's
			// buy_money_type string must match a PRICE_TYPE name or Enum.Parse throws.
			var product = OS_Products.instance.instructorPrices.prices[maxCnt];
			btnBuy.setPrice((GameProgressManager.PRICE_TYPE)System.Enum.Parse(typeof(GameProgressManager.PRICE_TYPE), product.buy_money_type), product.buy_price);
			slider.setValue(maxCnt, maxCnt + 1, OS_Products.instance.instructorPrices.prices.Length);
		}
	}
	/// <summary>
	/// 강사추가 버튼 클릭시
	/// </summary>
	public void onBuyInstructor()
	{
		int maxCnt = (int)OS_InstructorManager.instance.maxCount;
		// This has no full-count check, so it throws if called once the maximum is reached.
		var product = OS_Products.instance.instructorPrices.prices[maxCnt];
		StartCoroutine(coOnBuyInstructor(product));
	}
	IEnumerator coOnBuyInstructor(OS_PR_Price product)
	{
		yield return null;
	}
}
