using System.Collections;
using UnityEngine;

/// <summary>
/// The friend help list: one cell per app friend, with the friend's entry of the help log; filled
/// a frame at a time so a cancel stops it.
/// </summary>
public class UIMCSScrollPanelFriendHelp : UIDraggablePanel
{
	public UIGrid grid;
	public GameObject cellPrefab;
	bool cancelled;

	public IEnumerator coFillGrids()
	{
		cancelled = false;
		foreach (Transform child in grid.transform) Destroy(child.gameObject);
		Hashtable logs = FriendHelpPanelController.instance.helpLogs;
		foreach (string uid in BRANELORFacebookManager.instance.app_friends_uids)
		{
			if (cancelled) yield break;
			Hashtable log = null;
			if (logs != null)
				foreach (Hashtable l in logs.Values) if (l.getString("helper_uid") == uid) log = l;
			NGUITools.AddChild(grid.gameObject, cellPrefab).GetComponent<Cell_FriendHelp>().setInfo(BRANELORFacebookManager.instance.app_friends_users[uid], log);
			yield return null;
		}
		grid.Reposition();
	}

	public void cancel()
	{
		cancelled = true;
	}
}
