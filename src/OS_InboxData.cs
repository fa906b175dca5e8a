using System.Collections;
using System.Collections.Generic;
using DorroRix;

/// <summary>
/// The player's mailbox, refilled from a server reply's "mailbox" list.
/// </summary>
public class OS_InboxData : MonoSingletonBase<OS_InboxData>
{
	public List<InboxInfo> lists = new List<InboxInfo>();

	public void syncData(Hashtable serverData)
	{
		ArrayList mailbox = serverData["mailbox"] as ArrayList;
		if (mailbox == null) return;
		lists.Clear();
		foreach (object mail in mailbox) lists.Add(new InboxInfo((Hashtable)mail));
		// The mailbox badge counts what the login manager holds: the same list.
		RemoteLevelLoadManager.instance.Mailbox = mailbox;
	}
}
