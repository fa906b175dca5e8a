using UnityEngine;

/// <summary>
/// A slot of the VS team grid: a commander, a unit, an empty slot or the button that adds a slot.
/// </summary>
public class UIMCS_CellTemVS : MonoBehaviour
{
	public UISprite thumb;
	public UILabel lblName;
	public GameObject pnlEmpty;
	public GameObject pnlAddSlot;
	public GameObject selectedFrame;
	public string memberId;

	void show(string id, string name, string sprite)
	{
		memberId = id;
		lblName.text = name;
		thumb.spriteName = sprite;
		pnlEmpty.SetActive(id == null);
		pnlAddSlot.SetActive(false);
	}

	public void setMemberInfo(OS_TeamMemberCommander commander)
	{
		show(commander.pd.inventory_id, commander.pd.db.commander_name, commander.pd.db.faceSprite);
	}

	public void setMemberInfo(OS_TeamMemberUnit unit)
	{
		OS_UA_Unit db = OS_UnitAbilityManager.instance.getUnit(unit.unit_id);
		show(unit.unit_id, db.unit_name, db.getShopPortraitSprite());
	}

	public void setEmpty()
	{
		show(null, string.Empty, string.Empty);
	}

	public void setAddSlot()
	{
		setEmpty();
		pnlEmpty.SetActive(false);
		pnlAddSlot.SetActive(true);
	}

	public void setSelected(bool selected)
	{
		selectedFrame.SetActive(selected);
	}
}
