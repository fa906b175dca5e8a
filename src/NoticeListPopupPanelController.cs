using UnityEngine;
using System.Collections;

/// <summary>
/// Notice list pop-up; it loads notices from the server after a short delay.
/// </summary>
public class NoticeListPopupPanelController : UIMCSMessageBox
{
    public static NoticeListPopupPanelController instance;

	public UIMCSScrollPanelNoticeList scrollPanel;
	public UIPanel pnlNoRankingInfo;

	public  ArrayList battleLogs;
		
	private UI_RankingCategoryTab.RANKING_CATEGORY ranking_category;

	private void Awake() {
		instance = this;
		base.Awake();
	}

	// Use this for initialization
	void Start () {
		base.Start();
		toggleNoRankingInfo(false);

		StartCoroutine(retrieveData(0.5f));
	}

	protected override void onDidPopup() {
		MonoBehaviour.print("onDidPopup");
	}
	
	/// <summary>
	/// Syncs progress and shows the completion toast only on success; the close runs even when the
	/// request fails.
	/// </summary>
	private IEnumerator onClickAcceptAll() {

		KKHomeTools.setLoading(true);

		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_vs_battle_log_clear());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			Hashtable remoteData = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			GameProgressManager.GetInstance().syncResult(remoteData);
			KakaoLBManager.instance.toast(TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_TITLE"), TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_BODY"));
		}

		KKHomeTools.setLoading(false);

		cancelDialog();
	}

	IEnumerator loadNotice() {
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_check_notice());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		
		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			GameProgressManager.GetInstance().remoteNotice = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
		}
	}

	/// <summary>
	/// The panel is hidden (alpha 0) while the grid fills. If the request fails, remoteNotice keeps
	/// its earlier value; if that is null or has no notice list, the list is empty.
	/// </summary>
	private IEnumerator retrieveData(float delay) {
		yield return new WaitForSeconds(delay);

		KKHomeTools.setLoading(true);

		toggleNoRankingInfo(false);

		scrollPanel.GetComponent<UIPanel>().alpha = 0.0f;

		yield return StartCoroutine(loadNotice());
		Hashtable remoteNotice = GameProgressManager.GetInstance().remoteNotice;
		ArrayList notices = (remoteNotice != null ? remoteNotice["notice"] as ArrayList : null) ?? new ArrayList();
		
		yield return StartCoroutine(scrollPanel.coFillGrids(notices));

		toggleNoRankingInfo(notices.Count == 0);
		
		scrollPanel.GetComponent<UIPanel>().alpha = 1.0f;
		
		KKHomeTools.setLoading(false);
	}
	
	private void showNoRankingCell() {
	}
	
	/// <summary>
	/// Clears loading and stops the scroll panel's fill before the base close, so a close in
	/// mid-load leaves no spinner behind.
	/// </summary>
	public void cancelDialog() {
		print("cancelDialog");
		KKHomeTools.setLoading(false);
		scrollPanel.cancel();
		base.cancelDialog();
	}

	void toggleNoRankingInfo(bool show) {
		pnlNoRankingInfo.gameObject.SetActive(show);
	}
}
