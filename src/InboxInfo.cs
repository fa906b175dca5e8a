using System.Collections;

/// <summary>
/// One mail of the player's mailbox as the server lists it (values come as text).
/// </summary>
public class InboxInfo
{
	public string id;
	public string from_uid;
	public string title;
	public string msg;
	public string reward_type;
	public int reward_value;
	public int accepted;
	public int show_always;

	public InboxInfo(Hashtable mail)
	{
		id = mail.getString("id");
		from_uid = mail.getString("from_uid");
		title = mail.getString("title");
		msg = mail.getString("msg");
		reward_type = mail.getString("reward_type");
		reward_value = mail.getInt("reward_value");
		accepted = mail.getInt("accepted");
		show_always = mail.getInt("show_always");
	}

	public override string ToString()
	{
		return title + " (" + reward_value + " " + reward_type + ")";
	}
}
