using System;
using System.Collections;
using DorroRix;
using UnityEngine;

/// <summary>
/// Builds the game server's request urls and runs the requests: a reply that is not JSON or that
/// carries an "error_code" counts as an error, as does a request that reaches no server.
/// </summary>
public class BRANELORServerUtil : MonoBehaviour
{
	static BRANELORServerUtil _instance;
	public static BRANELORServerUtil instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("BRANELORServerUtil").AddComponent<BRANELORServerUtil>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public string uid = string.Empty;
	public string nickname = string.Empty;
	public string profile_img_url = string.Empty;
	public string ServerOfflineInfoUrl = string.Empty;

	public string _login_server { get { return DorroRixSettings.loginServer; } }

	/// <summary>
	/// The api server named by the login reply, the login server before that.
	/// </summary>
	public string apiServer
	{
		get
		{
			string server = RemoteLevelLoadManager.instance != null ? RemoteLevelLoadManager.instance.IxvovanApiServer : null;
			return string.IsNullOrEmpty(server) ? _login_server : server;
		}
	}

	public static bool isLiveMode()
	{
		return !AppConfig.DEV_SERVER_MODE;
	}

	public string get_api_tail()
	{
		return isLiveMode() ? string.Empty : "_dev";
	}

	public void clear()
	{
		uid = string.Empty;
		nickname = string.Empty;
		profile_img_url = string.Empty;
	}

	public string getURL_health_check() { return OSURL.addInfo().getURL("health_check", false); }
	public string getURL_check_notice() { return OSURL.addInfo().getURL("check_notice", false); }
	public string getURL_get_guest_id() { return OSURL.addInfo().getURL("get_guest_id", false); }

	public string getURL_login(bool isGuest, string guestId, string migrationMode)
	{
		return OSURL.addInfo("is_guest", BRANELORSysUtil.boolTo10(isGuest), "nickname", nickname, "profile_img_url", profile_img_url,
			"guest_id", guestId ?? string.Empty, "migration_mode", migrationMode).getURL("login", false);
	}

	public string getURL_remote_level(string data_ver) { return OSURL.addInfo("data_ver", data_ver).getURL("remote_level", false); }

	public string getURL_get_mailbox() { return OSURL.addInfo().getURL("get_mailbox", false); }
	public string getURL_accept_all_mails() { return OSURL.addInfo().getURL("accept_all_mails", false); }

	/// <summary>
	/// The stats server: the login server's host.
	/// </summary>
	public string get_url_playstat_server() { return _login_server; }

	public string getURL_vs_battle_log_clear() { return OSURL.addInfo().getURL("vs_battle_log_clear", false); }

	/// <summary>
	/// Reports a click (a reward claim and the like) with its name and value pairs; the reply is
	/// synced and then ok or fail runs.
	/// </summary>
	public void sendClick(Action ok, Action fail, params object[] info)
	{
		StartCoroutine(coSendClick(ok, fail, info));
	}

	IEnumerator coSendClick(Action ok, Action fail, object[] info)
	{
		MCSWWW www = new MCSWWW(OSURL.addInfo(info).getURL("click", false));
		yield return StartCoroutine(coRequestWWW(www));
		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			GameProgressManager.GetInstance().syncResult((Hashtable)MiniJSON.jsonDecode(www.www.text));
			if (ok != null) ok();
		}
		else if (fail != null) fail();
	}

	/// <summary>
	/// qry holds the items as "&amp;name=1" (selected) or "=0".
	/// </summary>
	public string getURL_item_select(string qry) { return OSURL.addInfo(qry.Split(new[] { '&', '=' }, StringSplitOptions.RemoveEmptyEntries)).getURL("item_select", false); }

	public string getURL_add_team_slot() { return OSURL.addInfo().getURL("add_team_slot", false); }

	public string getURL_unlock_unit(string unit_id) { return OSURL.addInfo("unit_id", unit_id).getURL("unlock_unit", false); }

	public string getURL_buy_goldbar(int product, string orderId) { return OSURL.addInfo("product", product, "order_id", orderId).getURL("buy_goldbar", false); }

	/// <summary>
	/// A spin of the prize wheel: the server draws the prize, pays it and names it ("prize", one-based).
	/// </summary>
	public string getURL_spin() { return OSURL.addInfo().getURL("spin", false); }

	public string getURL_help_log() { return OSURL.addInfo().getURL("help_log", false); }

	public string getURL_app_friends() { return OSURL.addInfo().getURL("app_friends", false); }

	public string getURL_send_push(string to, string title, string msg, bool show_only_offline)
	{
		return OSURL.addInfo("to", to, "title", title, "msg", msg, "show_only_offline", BRANELORSysUtil.boolTo10(show_only_offline)).getURL("send_push", false);
	}

	/// <summary>
	/// The web pages named by the level data's "kWebUrl" table.
	/// </summary>
	public string get_community_web_url() { return RemoteLevelLoadManager.instance.WebURL.getString("community"); }
	public string get_cs_web_url() { return RemoteLevelLoadManager.instance.WebURL.getString("cs"); }
	public string get_event_bbs_web_url() { return RemoteLevelLoadManager.instance.WebURL.getString("event_bbs"); }

	public IEnumerator alert(string title, string body)
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("OK"), string.Empty);
		yield return StartCoroutine(box.show());
		box.close();
	}

	/// <summary>
	/// Tells the player the server failed, then starts the game over from the splash scene.
	/// </summary>
	public IEnumerator onServerError(string err_cd)
	{
		yield return StartCoroutine(alert(TextManager.GetText("SERVER_ERROR_TITLE"), TextManager.GetText("SERVER_ERROR_BODY") + " (" + err_cd + ")"));
		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
	}

	/// <summary>
	/// After a server error the game cannot go on: the player is told and the application quits.
	/// </summary>
	public IEnumerator onNeedTerminate()
	{
		yield return StartCoroutine(alert(TextManager.GetText("SERVER_ERROR_TITLE"), TextManager.GetText("NEED_TERMINATE_BODY")));
		Application.Quit();
	}

	/// <summary>
	/// Sends a request that changes the player's data under the loading mark; its reply is synced and
	/// handed to synced. A refused request tells the player the server's reason.
	/// </summary>
	public IEnumerator coRequestAndSync(string url, Action<Hashtable> synced = null)
	{
		MCSWWW www = new MCSWWW(url);
		KKHomeTools.setLoading(true);
		yield return StartCoroutine(coRequestWWW(www));
		KKHomeTools.setLoading(false);
		if (www.wwwStatus != MCSWWW.WWW_STATUS.ok)
		{
			yield return StartCoroutine(alert(TextManager.GetText("SERVER_ERROR_TITLE"), www.err));
			yield break;
		}
		Hashtable r = (Hashtable)MiniJSON.jsonDecode(www.www.text);
		GameProgressManager.GetInstance().syncResult(r);
		if (synced != null) synced(r);
	}

	public IEnumerator coRequestWWW(MCSWWW www)
	{
		www.wwwStatus = MCSWWW.WWW_STATUS.requesting;
		yield return www.www;
		if (www.www.error != null)
		{
			www.wwwStatus = MCSWWW.WWW_STATUS.error;
			www.err = www.www.error;
			www.err_code = "NETWORK_ERROR";
			yield break;
		}
		Hashtable r = MiniJSON.jsonDecode(www.www.text) as Hashtable;
		if (r == null)
		{
			www.wwwStatus = MCSWWW.WWW_STATUS.error;
			www.err = "bad response";
			www.err_code = "BAD_RESPONSE";
		}
		else if (r["error_code"] != null)
		{
			www.wwwStatus = MCSWWW.WWW_STATUS.error;
			www.err = r.getString("error_msg");
			www.err_code = r.getString("error_code");
		}
		else
		{
			www.wwwStatus = MCSWWW.WWW_STATUS.ok;
		}
	}
}
