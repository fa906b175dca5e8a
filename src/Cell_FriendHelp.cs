using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One friend in the friend help list, with the help they gave (from the help log); choosing the
/// friend picks their commander to help in the next round.
/// </summary>
public class Cell_FriendHelp : MonoBehaviour
{
	public static event Action OnHelpCommanderSelected;
	public static string selectedHelperUid;

	public UILabel lblName;
	public UILabel lblHelp;
	public KKProfileImgLoader photoLoader;
	BRANELORSocialUser user;

	public void setInfo(BRANELORSocialUser friend, Hashtable helpLog)
	{
		user = friend;
		lblName.text = friend.nickname;
		lblHelp.text = helpLog == null ? string.Empty : helpLog.getString("help_msg");
		if (photoLoader != null) photoLoader.load(friend.id, friend.thumb);
	}

	void onClickSelect()
	{
		selectedHelperUid = user.id;
		if (OnHelpCommanderSelected != null) OnHelpCommanderSelected();
	}
}
