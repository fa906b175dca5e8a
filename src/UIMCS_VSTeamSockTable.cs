/*
 * Fills a table with prefab cells, one per commander or unit id, and tracks them in cells.
 */
using UnityEngine;
using System.Collections.Generic;

using DorroRix;

public class UIMCS_VSTeamSockTable : MonoBehaviour {

	public GameObject cellPrefab;
	public List<UIMCS_CellTemStock> cells;

	void Awake()
	{
		cells = new List<UIMCS_CellTemStock>();
	}

	public void reset()
	{
		cells.Clear();
		for(int i = transform.childCount-1 ; i >= 0 ; i--)
		{
			Transform child = transform.GetChild(i);
			Destroy(child.gameObject);
		}
	}

	public void addCell(OS_PD_CommanderInfo commander)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemStock cell = go.GetComponent<UIMCS_CellTemStock>();
		// The suffix is the child count after adding, e.g. _03 for the third child; children
		// destroyed by reset in the same frame still count.
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setSockInfo(commander);
		cells.Add(cell);
	}

	public void addCell(string unit_id)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, cellPrefab);
		UIMCS_CellTemStock cell = go.GetComponent<UIMCS_CellTemStock>();
		go.name = go.name + "_" + this.transform.childCount.ToString("00");
		cell.setSockInfo(unit_id);
		cells.Add(cell);
	}

	public void addCell(OS_TeamMemberUnit unit)
	{
	}
}
