using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent keeper of the player's progress: the user table from the server's replies, the level
/// and notice versions, the remote notice list and the round counters.
/// </summary>
public class GameProgressManager : MonoBehaviour
{
	public enum PRICE_TYPE { none, coins, tickets, goldbar }
	public enum PLAYER_PROP { commander, team }

	static GameProgressManager instance;
	public static event Action OnSyncUser;

	public Hashtable User = new Hashtable();
	public bool NeedResetGame;
	public bool hasServerError;
	public string levelVer;
	public string noticeVer;
	public string noticeBtnLinkUrl;
	public string noticeLinkBtnTitle;
	public Hashtable remoteNotice;
	public ArrayList Alarm;
	public Hashtable Items;
	public List<object> dailyRewardsPopup;
	public float mailboxPollInterval;
	public Hashtable KakaoMsgTemplates = new Hashtable();
	public Hashtable CyronexApp = new Hashtable();
	public Hashtable enable_ticket_present = new Hashtable();
	public int ReputationLevelScore;

	/// <summary>
	/// Created on first use and kept across scenes; StartSceneController destroys it after a reset.
	/// </summary>
	public static GameProgressManager GetInstance()
	{
		if (instance == null)
		{
			instance = new GameObject("GameProgressManager").AddComponent<GameProgressManager>();
			DontDestroyOnLoad(instance.gameObject);
		}
		return instance;
	}

	/// <summary>
	/// Takes what a server reply carries: its "user" table replaces the user; the other managers
	/// read their own parts.
	/// </summary>
	public void syncResult(Hashtable r)
	{
		if (r == null) return;
		if (r["user"] is Hashtable)
		{
			User = (Hashtable)r["user"];
			if (User.ContainsKey("reputation_score")) ReputationLevelScore = User.getInt("reputation_score");
			if (OnSyncUser != null) OnSyncUser();
		}
		if (r["cyronex_app"] is Hashtable) CyronexApp = (Hashtable)r["cyronex_app"];
		if (r["enable_ticket_present"] is Hashtable) enable_ticket_present = (Hashtable)r["enable_ticket_present"];
		if (r["kakao_msg_templates"] is Hashtable) KakaoMsgTemplates = (Hashtable)r["kakao_msg_templates"];
		if (r["world"] is Hashtable && OSTimeManager.instance != null) OSTimeManager.instance.syncTime((Hashtable)r["world"]);
		OS_PlayerData.instance.syncData(r);
		OS_PlayerStageClearLogManager.instance.syncData(r);
		if (OSPlayerFreeGift.instance != null) OSPlayerFreeGift.instance.syncData(r);
		if (Lanlara.Util.BRANELORAuthManager.instance != null) Lanlara.Util.BRANELORAuthManager.instance.syncData(r);
		if (BRANELORServerRewardRequestManager.instance != null) BRANELORServerRewardRequestManager.instance.syncData(r);
		if (OS_InboxData.instance != null) OS_InboxData.instance.syncData(r);
	}

	/// <summary>
	/// Rounds played on this device, kept across starts.
	/// </summary>
	public int TotalRoundCnt
	{
		get { return PlayerPrefs.GetInt("DF_TOTAL_ROUND_CNT", 0); }
	}

	/// <summary>
	/// Seconds of play in all rounds, as the server counts them.
	/// </summary>
	public float getTotalPlayTime()
	{
		return User.ContainsKey("total_play_time") ? User.getFloat("total_play_time") : 0f;
	}

	/// <summary>
	/// The stat upgrade levels of one fighter, from the user's "stat_upgrades" list.
	/// </summary>
	public ArrayList getStatUpgradesForFighter(int fighterIndex)
	{
		ArrayList all = User["stat_upgrades"] as ArrayList;
		return all != null && fighterIndex < all.Count ? all[fighterIndex] as ArrayList : null;
	}

	public int TicketCount
	{
		get { return (int)User.getDouble("tickets"); }
	}

	/// <summary>
	/// Rounds started in this session.
	/// </summary>
	public int Round;

	/// <summary>
	/// The server's id of the round; rounds here are reported with a local id.
	/// </summary>
	public string GameId { get { return User.ContainsKey("game_id") ? User.getString("game_id") : string.Empty; } }

	public bool isGM { get { return "1".Equals(User["is_gm"]); } }

	/// <summary>
	/// A round costs one ticket and counts as a round played.
	/// </summary>
	public void consumeTicket()
	{
		User["tickets"] = (TicketCount - 1).ToString();
		Round++;
		PlayerPrefs.SetInt("DF_TOTAL_ROUND_CNT", TotalRoundCnt + 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True when this client's version is one the server lists as released.
	/// </summary>
	public bool isLivedVersion()
	{
		ArrayList lived = User["lived_versions"] as ArrayList;
		return lived != null && lived.Contains(OS_ClientVersion.instance.ClientVersion);
	}

	/// <summary>
	/// The gold bar products of the item table ("goldbar": sku, price, qty, event_qty), by zero-based slot.
	/// </summary>
	public Hashtable getGoldBar(int n)
	{
		return (Items["goldbar"] as ArrayList)[n] as Hashtable;
	}

	public string getGoldBar_Price(int n) { return getGoldBar(n).getString("price"); }
	public int getGoldBar_Qty(int n) { return getGoldBar(n).getInt("qty"); }
	public int getGoldBar_EventQty(int n) { return getGoldBar(n).getInt("event_qty"); }

	/// <summary>
	/// The shop items of the item table ("shop": price and price_type), by index.
	/// </summary>
	Hashtable getShopItem(int index)
	{
		return (Items["shop"] as ArrayList)[index] as Hashtable;
	}

	public int getItemPrice(int index) { return getShopItem(index).getInt("price"); }

	public PRICE_TYPE getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType, int index)
	{
		return BRANELORSysUtil.ToPriceType(getShopItem(index).getString("price_type"));
	}

	/// <summary>
	/// An item is equipped while the user's "equip_" entry for it is "1".
	/// </summary>
	public bool isItemEquipped(EquipTag.ITEM_TAG itemTag)
	{
		return "1".Equals(User["equip_" + itemTag]);
	}

	public void setItemEquip(EquipTag.ITEM_TAG itemTag) { User["equip_" + itemTag] = "1"; }
	public void setItemUnequip(EquipTag.ITEM_TAG itemTag) { User["equip_" + itemTag] = "0"; }

	/// <summary>
	/// The id of the first remote notice not yet shown, or null when every notice was shown.
	/// </summary>
	public string getNextNoticeId()
	{
		ArrayList notices = remoteNotice == null ? null : remoteNotice["notice"] as ArrayList;
		if (notices == null) return null;
		foreach (Hashtable n in notices)
		{
			string id = n.getString("id");
			if (PlayerPrefs.GetInt("DF_NOTICE_SHOWN_" + id, 0) == 0) return id;
		}
		return null;
	}
}
