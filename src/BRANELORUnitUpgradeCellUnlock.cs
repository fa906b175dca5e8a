/*
 * Keeps a unit-unlock cell in sync with the unit shown by the enclosing
 * OS_UI_UnitSelectedInfoPanel. The cell redraws on an explicit invalidate() call and whenever any
 * commander upgrade finishes, whichever commander it was. Each redraw fills the condition label
 * and sets the price on the unlock button. A click asks the detail panel to buy the unlock.
 */
using UnityEngine;

public class BRANELORUnitUpgradeCellUnlock : MonoBehaviour , IUpgradeContentsPanel {
	public UIMCS_TimedUpgradePriceBtn	btnUnlock;
	public UILabel						lblUnlockCondition;
	public string						fmtUnlockCondition;

	OS_UI_UnitSelectedInfoPanel	detail;

	void OnEnable () {
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished;
	}

	void OnDisable () {
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
	}

	void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
	{
		MonoBehaviour.print("HandleOnCommanderSLUpgradeFinished");
		doUpdatePanel();
	}

	public void invalidate()
	{
		doUpdatePanel();
	}

	void Start()
	{
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
	}

	void doUpdatePanel()
	{
		// The parent panel is looked up again here because invalidate() can run before Start has
		// set detail.
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
		MonoBehaviour.print(detail.db.unit_id);
		lblUnlockCondition.text = string.Format(fmtUnlockCondition,TextManager.GetText("UNLOCK_CONDITION_"+detail.db.unlock_condition.ToString()+"_TITLE"), detail.db.unlock_coindition_val);
		OS_PR_Price price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id,OS_PR_Unit.OS_PR_UNIT_CATEGORY.unlock,0);
		btnUnlock.setPrice(price.complete_money_type,price.complete_price,TextManager.GetText("UNLOCK_NOW_TITLE"),string.Empty);
	}


	public void OnClickUnlock()
	{
		// The price is requested again on click, this time with 1 as the last argument instead of
		// the 0 used for the displayed price.
		OS_PR_Price unlockPrice = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id,OS_PR_Unit.OS_PR_UNIT_CATEGORY.unlock,1);
		detail.onClickBuyUnlock(unlockPrice);
	}
}
