using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home scene's menu manager: its content panels and the back navigation between them,
/// alerts and toasts, and the profile image cache.
/// </summary>
public class KakaoLBManager : MonoBehaviour
{
	public static KakaoLBManager instance;
	public PanelAnimationController[] contentsPanels;
	public PanelAnimationController invitePanel;
	public PanelAnimationController pvpRankingPanel;
	readonly Stack<PanelAnimationController> opened = new Stack<PanelAnimationController>();

	/// <summary>
	/// Profile pictures are kept a day: the cache is emptied once its day has passed.
	/// </summary>
	void Awake()
	{
		instance = this;
		System.IO.Directory.CreateDirectory(getFBCacheDir());
		BRANELORCacheUtil.initCache("cache_profile", 24 * 60);
		BRANELORCacheUtil.needRefreshCache("cache_profile");
	}

	public static string getFBCacheDir()
	{
		return Application.persistentDataPath + "/fbcache/";
	}

	public static string fbImgFileNm(string uid)
	{
		return uid + ".png";
	}

	void OnEnable()
	{
		BRANELORFacebookManager.OnLoadLocalUser += loadLeaderboard;
		BRANELORFacebookManager.OnRetrieveAppFriendsInfo += showRankings;
	}

	void OnDisable()
	{
		BRANELORFacebookManager.OnLoadLocalUser -= loadLeaderboard;
		BRANELORFacebookManager.OnRetrieveAppFriendsInfo -= showRankings;
	}

	/// <summary>
	/// Fills the contents for the signed-in player: a social sign-in first loads its local user;
	/// the leaderboard (the app friends from the server) follows.
	/// </summary>
	public void initContentsPanels()
	{
		foreach (PanelAnimationController p in contentsPanels)
			p.gameObject.BroadcastMessage("updateContents", SendMessageOptions.DontRequireReceiver);
		if (BRANELORFacebookManager.instance.isAuthenticated() && OS_LoginManager.instance.activeSession.loginType != OS_LoginManager.LOGIN_TYPE.facebook)
			BRANELORFacebookManager.instance.localUser();
		else
			loadLeaderboard();
		if (GameUtil.needOpenDailyStamp() && GameUtil.isDailyStampUpdate())
			StartCoroutine(KKHomeManager.instance.coOpenDailyStamp());
	}

	/// <summary>
	/// A Facebook player's friends load from Facebook first (getFriends, page by page), as at the
	/// title; the leaderboard follows.
	/// </summary>
	void loadLeaderboard()
	{
		if (OS_LoginManager.instance.activeSession.loginType == OS_LoginManager.LOGIN_TYPE.facebook)
			BRANELORFacebookManager.instance.getFriends(BRANELORFacebookManager.instance.retrieveAppFriends);
		else
			BRANELORFacebookManager.instance.retrieveAppFriends();
	}

	void showRankings()
	{
		foreach (RankingPanelController ranking in GetComponentsInChildren<RankingPanelController>())
			StartCoroutine(ranking.showRanking());
	}

	void closeAll()
	{
		while (opened.Count > 0) opened.Pop().shown(false);
	}

	public void onLogout()
	{
		closeAll();
	}

	public void onUnregister()
	{
		closeAll();
	}

	void open(PanelAnimationController panel)
	{
		opened.Push(panel);
		panel.shown(true);
	}

	public void onMenuStripInvite()
	{
		open(invitePanel);
	}

	public IEnumerator onClickPvpRanking()
	{
		open(pvpRankingPanel);
		yield return null;
	}

	/// <summary>
	/// A panel closed itself; the one opened before it shows again.
	/// </summary>
	public void onNavBackPanel()
	{
		if (opened.Count > 0) opened.Pop();
		if (opened.Count > 0) opened.Peek().shown(true);
	}

	public void alert(string title, string body)
	{
		StartCoroutine(coShow(KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty), 0f));
	}

	public void toast(string title, string body)
	{
		StartCoroutine(coShow(KKHomeTools.createMsgBox(title, body, string.Empty, string.Empty, "panel small message box"), 1.8f));
	}

	IEnumerator coShow(UIMCSMessageBox box, float duration)
	{
		yield return StartCoroutine(duration > 0 ? box.show(duration) : box.show());
		box.close();
	}
}
