using System;
using System.Collections;
using DorroRix;
using UnityEngine;

/// <summary>
/// The game's persistent home manager: alerts, the player's invitation counts and wallet, and the
/// steps that lead into a round.
/// </summary>
public class KKHomeManager : MonoSingletonBase<KKHomeManager>
{
	public enum KK_MESSAGE_TYPE { message, invitation, ticket }

	public InvitationInfo invitationInfo = new InvitationInfo();

	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void alert(string title, string body)
	{
		StartCoroutine(alert(title, body, null, "DIALOG_OK"));
	}

	/// <summary>
	/// Shows a one-button box (texts are keys of TextManager or plain text); the callback runs once
	/// it is closed.
	/// </summary>
	public IEnumerator alert(string title, string body, Action onClose, string btnTitle)
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText(title), TextManager.GetText(body), TextManager.GetText(btnTitle), string.Empty);
		yield return StartCoroutine(box.show());
		box.close();
		if (onClose != null) onClose();
	}

	/// <summary>
	/// Reads the invitation counts that the login reply carries in the user's "invitation" table.
	/// </summary>
	public void retrieveInvitationsInfo()
	{
		Hashtable inv = GameProgressManager.GetInstance().User["invitation"] as Hashtable;
		if (inv != null) invitationInfo = Prime31.Json.decodeObject<InvitationInfo>(inv);
	}

	/// <summary>
	/// The player's coins as the server last reported them.
	/// </summary>
	public int _coins_in_possesion
	{
		get { return GameProgressManager.GetInstance().User.ContainsKey("coins") ? GameProgressManager.GetInstance().User.getInt("coins") : 0; }
	}

	/// <summary>
	/// How many of an item one purchase buys.
	/// </summary>
	public int purchaseQty = 1;

	public int getPurchaseQty()
	{
		return purchaseQty;
	}

	/// <summary>
	/// True when the player holds at least price of the money type (the user's "coins", "tickets" or "goldbar").
	/// </summary>
	public bool hasEnoughBudget(int price, GameProgressManager.PRICE_TYPE priceType)
	{
		Hashtable user = GameProgressManager.GetInstance().User;
		string key = priceType.ToString();
		return priceType == GameProgressManager.PRICE_TYPE.none || (user.ContainsKey(key) ? user.getInt(key) : 0) >= price;
	}

	/// <summary>
	/// Buys gold bar product n from the store; a paid purchase is credited by the server, else the
	/// player is told it failed.
	/// </summary>
	public IEnumerator buyGoldbar(int n)
	{
		BillingResult result = null;
		Action<BillingResult> onPurchased = r => result = r;
		AndroidInAppPurchaseManager.ActionProductPurchased += onPurchased;
		BRANELORHomeController.instance.pnlLoadingWaitPurchasing.gameObject.SetActive(true);
		AndroidInAppPurchaseManager.instance.purchase(GameProgressManager.GetInstance().getGoldBar(n).getString("sku"));
		while (result == null) yield return null;
		AndroidInAppPurchaseManager.ActionProductPurchased -= onPurchased;
		if (result.isSuccess)
		{
			MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_buy_goldbar(n, result.purchase.orderId));
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) GameProgressManager.GetInstance().syncResult((Hashtable)MiniJSON.jsonDecode(www.www.text));
		}
		BRANELORHomeController.instance.pnlLoadingWaitPurchasing.gameObject.SetActive(false);
		if (!result.isSuccess) yield return StartCoroutine(alert("PURCHASE_FAILED_TITLE", "PURCHASE_FAILED_BODY", null, "DIALOG_OK"));
	}

	/// <summary>
	/// The daily stamp: one stamp a day of the level's daily rewards, opened once a day.
	/// </summary>
	public IEnumerator coOpenDailyStamp()
	{
		GameUtil.setDailyStampOpend();
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel daily stamp");
		UIGrid grid = box.GetComponentInChildren<UIGrid>();
		GameObject stamp = grid.transform.GetChild(0).gameObject;
		for (int day = 2; day <= GameProgressManager.GetInstance().dailyRewardsPopup.Count; day++)
			NGUITools.AddChild(grid.gameObject, stamp).GetComponent<UI_DS_stamp>().day = day;
		grid.Reposition();
		yield return StartCoroutine(box.show());
		box.close();
	}

	/// <summary>
	/// A two-button question; onYes or onNo runs after the answer.
	/// </summary>
	public IEnumerator confirm(string title, string body, Action onYes, Action onNo, string yesTitle, string noTitle)
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText(title), TextManager.GetText(body), TextManager.GetText(yesTitle), TextManager.GetText(noTitle));
		yield return StartCoroutine(box.show());
		bool yes = box.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive;
		box.close();
		if (yes && onYes != null) onYes();
		if (!yes && onNo != null) onNo();
	}

	/// <summary>
	/// A round that costs a ticket starts only while the player holds one.
	/// </summary>
	public void onGameStart()
	{
		if (GameProgressManager.GetInstance().TicketCount > 0) doStartGame();
		else alert("Insufficient Heart", "Get more hearts by watching video ads!");
	}

	/// <summary>
	/// Starts the round, through the VS loading scene when the round is a VS battle.
	/// </summary>
	public void doStartGame()
	{
		LoadSceneManager.LoadLevel("game_scene", OS_TeamManager.instance.isVSMode);
	}

	/// <summary>
	/// Asks, then buys one more team slot from the server.
	/// </summary>
	public IEnumerator coOnClickAddTeamSlots()
	{
		bool yes = false;
		yield return StartCoroutine(confirm("ADD_TEAM_SLOT_TITLE", "ADD_TEAM_SLOT_BODY", () => yes = true, null, "YES", "NO"));
		if (!yes) yield break;
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestAndSync(BRANELORServerUtil.instance.getURL_add_team_slot()));
	}

	/// <summary>
	/// Back to a new round.
	/// </summary>
	public void doGameReady()
	{
		LoadSceneManager.LoadLevel("game_scene");
	}

	public void doPostKakaoStory()
	{
		BRANELORFacebookManager.instance.postStory();
	}

	/// <summary>
	/// A guest moves to the native game service: the migration starts and the title scene offers
	/// the sign-in.
	/// </summary>
	public void migrateToFacebook()
	{
		OS_LoginManager.instance.setMigrationBegin(OS_LoginManager.LOGIN_TYPE.googleplus);
		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
	}

	public string getKakaoErrorMessage(string code)
	{
		return TextManager.GetText("KAKAO_ERROR_" + code);
	}
}
