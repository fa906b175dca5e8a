using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The detail of the unit chosen in the unit list; its parts (IUpgradeContentsPanel) redraw for it,
/// and the unlock part shows while the unit is locked.
/// </summary>
public class OS_UI_UnitSelectedInfoPanel : MonoBehaviour
{
	public OS_UA_Unit db;
	public UILabel lblName;
	public GameObject pnlLocked;

	void OnEnable()
	{
		OSUI_TeamMemberChangeUnitsCell.OnUnitCellSelected += select;
		OS_PlayerData.OnPlayerDataUpdated += redraw;
	}

	void OnDisable()
	{
		OSUI_TeamMemberChangeUnitsCell.OnUnitCellSelected -= select;
		OS_PlayerData.OnPlayerDataUpdated -= redraw;
	}

	void select(string unit_id)
	{
		db = OS_UnitAbilityManager.instance.getUnit(unit_id);
		redraw();
	}

	void redraw()
	{
		if (db == null) return;
		lblName.text = db.unit_name;
		pnlLocked.SetActive(OS_UnitAbilityManager.instance.isLocked(db.unit_id, OS_PlayerData.instance.getUnit(db.unit_id)));
		foreach (IUpgradeContentsPanel part in GetComponentsInChildren<MonoBehaviour>().OfType<IUpgradeContentsPanel>()) part.invalidate();
	}

	public void onClickBuyUnlock(OS_PR_Price price)
	{
		StartCoroutine(coBuyUnlock(price));
	}

	/// <summary>
	/// Unlocks the unit on the server when the player can pay its price.
	/// </summary>
	IEnumerator coBuyUnlock(OS_PR_Price price)
	{
		if (!KKHomeManager.instance.hasEnoughBudget(price.complete_price, price.complete_money_type))
		{
			yield return StartCoroutine(KKHomeManager.instance.alert("NOT_ENOUGH_BUDGET_TITLE", "NOT_ENOUGH_BUDGET_BODY", null, "DIALOG_OK"));
			yield break;
		}
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestAndSync(BRANELORServerUtil.instance.getURL_unlock_unit(db.unit_id)));
	}
}
