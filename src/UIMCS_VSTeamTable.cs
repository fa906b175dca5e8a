using UnityEngine;
using System.Collections.Generic;

using DorroRix;

public class UIMCS_VSTeamTable : MonoBehaviour {

	public GameObject cellPrefab;
	public List<UIMCS_CellTemVS> cells;

	void Awake()
	{
		cells = new List<UIMCS_CellTemVS>();
	}

	/// <summary>
	/// Clears the list first, then destroys every child, including any not created by addCell.
	/// </summary>
	public void reset()
	{
		cells.Clear();
		for(int i = transform.childCount-1 ; i >= 0 ; i--)
		{
			Transform child = transform.GetChild(i);
			Destroy(child.gameObject);
		}
	}
	public void addCell(OS_TeamMemberCommander commander)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemVS cell = go.GetComponent<UIMCS_CellTemVS>();
		// Suffix is the child count after adding, e.g. the third cell becomes "_03"; cells added
		// in the same frame as reset are numbered after the children still pending destruction.
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setMemberInfo(commander);
		cells.Add(cell);

	}
	public void addCell(OS_TeamMemberUnit unit)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemVS cell = go.GetComponent<UIMCS_CellTemVS>();
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setMemberInfo(unit);
		cells.Add(cell);
		
	}
	/// <summary>
	/// Adds a placeholder cell, keeping the cell count equal to the number of rows shown.
	/// </summary>
	public void addCellEmpty()
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemVS cell = go.GetComponent<UIMCS_CellTemVS>();
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setEmpty();
		cells.Add(cell);
	}

	/// <summary>
	/// The cell that adds a team slot.
	/// </summary>
	public void addCellAddSlot()
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemVS cell = go.GetComponent<UIMCS_CellTemVS>();
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setAddSlot();
	}

	/// <summary>
	/// The auto toggle shows whether the team fills itself.
	/// </summary>
	public UIToggle autoToggle;

	public void checkAuto(OS_TeamManager.FILL_MODE fillMode)
	{
		autoToggle.Set(fillMode == OS_TeamManager.FILL_MODE.auto, false);
	}

	/// <summary>
	/// Keeps the team as shown, by member id in slot order, for the next start.
	/// </summary>
	public BRANELORPersistentString savedTeam;

	public void Save()
	{
		savedTeam.val = string.Join(",", cells.ConvertAll(c => c.memberId ?? string.Empty).ToArray());
	}

	/// <summary>
	/// Marks the cell at index as selected; -1 selects none.
	/// </summary>
	public void selectOne(int index)
	{
		for (int i = 0; i < cells.Count; i++) cells[i].setSelected(i == index);
	}
}
