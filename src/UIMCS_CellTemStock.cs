using UnityEngine;

/// <summary>
/// A commander or unit the player can put in the VS team.
/// </summary>
public class UIMCS_CellTemStock : MonoBehaviour
{
	public UISprite thumb;
	public UILabel lblName;
	public GameObject uiLocked;

	public void setSockInfo(OS_PD_CommanderInfo commander)
	{
		lblName.text = commander.db.commander_name;
		thumb.spriteName = commander.db.faceSprite;
		uiLocked.SetActive(false);
	}

	public void setSockInfo(string unit_id)
	{
		OS_UA_Unit db = OS_UnitAbilityManager.instance.getUnit(unit_id);
		lblName.text = db.unit_name;
		thumb.spriteName = db.getShopPortraitSprite();
		uiLocked.SetActive(OS_UnitAbilityManager.instance.isLocked(unit_id, OS_PlayerData.instance.getUnit(unit_id)));
	}
}
