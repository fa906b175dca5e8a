/*
 * Friend-help dialog that waits half a second, hides its list, fetches a help log from the server
 * into helpLogs keyed by help_id, and then asks the friends manager for app friends. When the
 * friends-retrieved event arrives, it shows the no-record panel if there are no friends, fills the
 * scroll panel and makes it visible. Selecting a helper cell closes the dialog. Both event
 * handlers are subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class FriendHelpPanelController : UIMCSMessageBox {
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static FriendHelpPanelController instance;

	public UIGrid grid;
	public UIMCSScrollPanelFriendHelp scrollPanel;
	public UIPanel pnlNoRecord;
	/// <summary>
	/// Created on the first successful fetch, then cleared and refilled on each later success.
	/// </summary>
	public Hashtable helpLogs;

	#region Monobehaviour
	void Awake() {
		instance = this;
		base.Awake ();
	}
	void OnEnable() {
		BRANELORFacebookManager.OnRetrieveAppFriendsInfo += HandleOnRetrieveAppFriendsInfo;
		Cell_FriendHelp.OnHelpCommanderSelected += HandleOnHelpCommanderSelected;
	}
	void OnDisable() {
		base.OnDisable ();
		BRANELORFacebookManager.OnRetrieveAppFriendsInfo -= HandleOnRetrieveAppFriendsInfo;
		Cell_FriendHelp.OnHelpCommanderSelected -= HandleOnHelpCommanderSelected;
	}

	void HandleOnHelpCommanderSelected ()
	{
		cancelDialog ();
	}

	void HandleOnRetrieveAppFriendsInfo ()
	{
		StartCoroutine (coOnLoadAppFriends ());
	}
	
	IEnumerator coOnLoadAppFriends() {
		if (BRANELORFacebookManager.instance.app_friends_users.Count == 0) {
			toggleNoRecordInfo(true);
		}
		yield return StartCoroutine (scrollPanel.coFillGrids ());
		scrollPanel.GetComponent<UIPanel> ().alpha = 1;
	}
	
	// Use this for initialization
	void Start () {
		base.Start ();
		toggleNoRecordInfo (false);
		StartCoroutine (coLoadContents (0.5f));
	}

	protected override void onDidPopup ()
	{
		print ("onDidPopup");
	}

	IEnumerator coLoadContents(float delay) {
		yield return new WaitForSeconds (delay);
		toggleNoRecordInfo (false);
		// Alpha 0 keeps the list invisible until coOnLoadAppFriends fills it and sets alpha back
		// to 1.
		scrollPanel.GetComponent<UIPanel> ().alpha = 0;
		
		yield return StartCoroutine (retreiveHelpLog ());

		// Its completion arrives later through HandleOnRetrieveAppFriendsInfo.
		BRANELORFacebookManager.instance.retrieveAppFriends();
	}

	IEnumerator retreiveHelpLog() {
		MCSWWW www = new MCSWWW (BRANELORServerUtil.instance.getURL_help_log ());
		yield return StartCoroutine (BRANELORServerUtil.instance.coRequestWWW (www));

		// On a failed request helpLogs is left unchanged.
		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text); 
			ArrayList logs = r ["help_log_info"] as ArrayList;
			if(helpLogs == null) helpLogs = new Hashtable();
			helpLogs.Clear();
			foreach(Hashtable log in logs) {
				helpLogs.Add(log["help_id"] as string, log);
			}
		}
	}
	#endregion

	void showNoRankingCell () {
	} 

	public void cancelDialog(){
		print ("cancelDialog");
		// The scroll panel is cancelled before the base dialog cancel runs.
		scrollPanel.cancel ();
		base.cancelDialog ();
	}

	void toggleNoRecordInfo(bool show){
		pnlNoRecord.gameObject.SetActive (show);
	}

	void onMenuStripInvite() {
		if (KakaoLBManager.instance != null) {
			KakaoLBManager.instance.onMenuStripInvite ();
		}
	}
}
