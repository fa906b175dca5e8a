using System.Collections;
using UnityEngine;

/// <summary>
/// The notice list: one cell per notice (its title on the cell's label), filled a frame at a time
/// so a cancel stops it part way.
/// </summary>
public class UIMCSScrollPanelNoticeList : UIDraggablePanel
{
	public UIGrid grid;
	public GameObject cellPrefab;
	bool cancelled;

	public IEnumerator coFillGrids(ArrayList notices)
	{
		cancelled = false;
		foreach (Transform child in grid.transform) Destroy(child.gameObject);
		foreach (object notice in notices)
		{
			if (cancelled) yield break;
			GameObject cell = NGUITools.AddChild(grid.gameObject, cellPrefab);
			cell.GetComponentInChildren<UILabel>().text = ((Hashtable)notice).getString("title");
			yield return null;
		}
		grid.Reposition();
		ResetPosition();
	}

	public void cancel()
	{
		cancelled = true;
	}
}
