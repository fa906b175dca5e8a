using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The notice list: one cell per notice (its title on the cell's label), filled a frame at a time
/// so a cancel stops it part way; a cell's click opens its notice in the web view.
/// </summary>
public class UIMCSScrollPanelNoticeList : UIDraggablePanel
{
	public UIGrid grid;
	public GameObject cellPrefab;
	bool cancelled;
	readonly Dictionary<GameObject, Hashtable> cellNotices = new Dictionary<GameObject, Hashtable>();

	public IEnumerator coFillGrids(ArrayList notices)
	{
		cancelled = false;
		foreach (Transform child in grid.transform) Destroy(child.gameObject);
		foreach (object notice in notices)
		{
			if (cancelled) yield break;
			GameObject cell = NGUITools.AddChild(grid.gameObject, cellPrefab);
			cell.name = "notice " + ((Hashtable)notice).getString("id");
			cell.GetComponentInChildren<UILabel>().text = ((Hashtable)notice).getString("title");
			cell.GetComponent<UIButtonMessage>().target = gameObject;
			cellNotices[cell] = (Hashtable)notice;
			yield return null;
		}
		grid.Reposition();
		ResetPosition();
	}

	public void cancel()
	{
		cancelled = true;
	}

	IEnumerator onClickNotice(GameObject cell)
	{
		NoticePanelController box = ((GameObject)Instantiate(Resources.Load("UI/panel webview notice"))).GetComponent<NoticePanelController>();
		box.setContent(cellNotices[cell]);
		box.setText(cellNotices[cell].getString("title"), string.Empty, string.Empty, TextManager.GetText("CLOSE"));
		yield return StartCoroutine(box.show());
		box.close();
	}
}
