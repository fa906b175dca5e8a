/*
 * Decides when to ask the player to review the app, and pays out a review reward later.
 * setReviewInfo supplies the server settings, and HandleOnSyncUser supplies the version the player
 * last reviewed. coConfirmReviewIfNeeded shows the prompt. A positive answer starts a 60-second
 * reward timer and opens the store review page. A later call to coRewardForReviewIfNeeded claims
 * the reward from the server once that timer has passed. Reward times are kept per key in
 * rewardTimes and saved in PlayerPrefs, so a pending claim survives a restart.
 */
using UnityEngine;
using System.Collections;

public class BRANELOR_ConfirmReviewManager : MonoBehaviour {

	public float reward_coin;
	public float reward_ticket;
	public bool isReviewEnabled;
	public string user_reviewed_version;
	public float startConfirmReviewAfterPlayTimeInSec;
	public int confirmReviewEveryRound;
	public static BRANELOR_ConfirmReviewManager instance;
	/// <summary>
	/// Maps a PlayerPrefs key to the UTC time after which its reward may be claimed. A key with no
	/// entry reads as DateTime.MaxValue, which means never.
	/// </summary>
	Hashtable rewardTimes;

    #region ---------------- PV Property
	static string KDF_REVIEW_REWARD = "KDF_REWARD_TIME";
	#endregion

	void OnEnable () {
		GameProgressManager.OnSyncUser += HandleOnSyncUser;
	}
	void OnDisable () {
		GameProgressManager.OnSyncUser -= HandleOnSyncUser;
	}

	public void setReviewInfo(object reviewInfo)
	{
		// Review is enabled only when the "enabled" value is exactly the string "1".
		isReviewEnabled = objectExtension.getString(reviewInfo,"enabled").Equals("1");
		reward_coin = objectExtension.getFloat(reviewInfo,"reward_coin");
		reward_ticket = objectExtension.getFloat(reviewInfo, "reward_ticket");
	}

	void HandleOnSyncUser ()
	{
		// A missing reviewed_version becomes an empty string, which compareVersion treats as older
		// than any client version.
		user_reviewed_version = GameProgressManager.GetInstance().User["reviewed_version"] != null ? GameProgressManager.GetInstance().User["reviewed_version"].ToString() : string.Empty;
	}


	// Use this for initialization
	void Start () {
		// instance is set in Start, not Awake, so code that runs before this component starts sees
		// it as null. Restoring the timer here lets a claim scheduled in an earlier session still
		// pay out.
		instance = this;
		restoreRewardTimer(KDF_REVIEW_REWARD);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	bool canShowConfirmReview()
	{
		// Prompts and rewards are allowed only when review is enabled on the server and the game
		// reports a live version.
		return isReviewEnabled && GameProgressManager.GetInstance().isLivedVersion();
	}

	public bool shouldConfirmReview()
	{
		// The round test fires on the last round of each cycle. For example, with
		// confirmReviewEveryRound 3 it passes at TotalRoundCnt 2, 5, 8 and so on.
		string thisAppVer = OS_ClientVersion.instance.ClientVersion;
		print("TotalRoundCnt:"+GameProgressManager.GetInstance().TotalRoundCnt);
		// Versions are compared part by part as numbers, so "1.10" is newer than "1.9".
		return GameProgressManager.GetInstance().getTotalPlayTime() > startConfirmReviewAfterPlayTimeInSec &&
												canShowConfirmReview() &&
												compareVersion(thisAppVer,user_reviewed_version) > 0 &&
												GameProgressManager.GetInstance().TotalRoundCnt % confirmReviewEveryRound == (confirmReviewEveryRound-1);
	}

	public bool shouldRewardForReview()
	{
		string thisAppVer = OS_ClientVersion.instance.ClientVersion;
		BRANELORSysUtil.p("shouldConfirmReview: thisAppVer"+ thisAppVer +" reviewed Ver:"+user_reviewed_version);
		return canShowConfirmReview() &&
												compareVersion(thisAppVer,user_reviewed_version) > 0;
	}

	/// <summary>
	/// Compares dotted versions part by part by their leading digits; a missing part counts as 0,
	/// so "1.0.0_dev" equals "1.0.0" and anything is newer than an empty version.
	/// </summary>
	static int compareVersion(string a, string b)
	{
		string[] x = a.Split('.');
		string[] y = b.Split('.');
		for (int i = 0; i < Mathf.Max(x.Length, y.Length); i++)
		{
			// The first part that differs decides the result. For example, "2.0.1" against "2.0"
			// compares 2=2, 0=0, then 1>0 and returns 1.
			int c = versionPart(x, i).CompareTo(versionPart(y, i));
			if (c != 0) return c;
		}
		return 0;
	}

	static int versionPart(string[] parts, int i)
	{
		int n = 0;
		// A part that does not start with a digit matches nothing, so TryParse fails and the part
		// counts as 0.
		if (i < parts.Length) int.TryParse(System.Text.RegularExpressions.Regex.Match(parts[i], "^[0-9]+").Value, out n);
		return n;
	}

	/// <summary>
	/// Coins take priority over tickets. In each text, "###" is replaced by the formatted amount
	/// and "#REWARD_TYPE#" by the localized currency name. With neither reward set, the no-reward
	/// texts are shown instead. The prompt is closed whatever the answer.
	/// </summary>
	public IEnumerator	coConfirmReviewIfNeeded()
	{
		if (shouldConfirmReview())
		{
			UIMCSMessageBox confirmReview = ((GameObject)Instantiate(Resources.Load("UI/panel confirm review"))).GetComponent<UIMCSMessageBox>();
			confirmReview.gameObject.SetActive(true);

			if (reward_coin>0)
			{
				confirmReview.GetComponent<UIMCS_ConfirmReviewWindow>().setReward(DorroRix.VedioRewardInfo.REWARD_TYPE.coins,reward_coin);
				confirmReview.setText(	TextManager.GetText("CONFIRM_REVIEW_TITLE").Replace("###",reward_coin.ToString(AppConfig.kScoreFormat)).Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.coins.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BODY").Replace("###",reward_coin.ToString(AppConfig.kScoreFormat)).Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.coins.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BTN_POSITIVE_TITLE").Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.coins.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BTN_NEGATIVE_TITLE")
											);
			} else
			if (reward_ticket>0) 
			{
				confirmReview.GetComponent<UIMCS_ConfirmReviewWindow>().setReward(DorroRix.VedioRewardInfo.REWARD_TYPE.tickets,reward_ticket);
				confirmReview.setText(	TextManager.GetText("CONFIRM_REVIEW_TITLE").Replace("###",reward_ticket.ToString(AppConfig.kScoreFormat)).Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.tickets.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BODY").Replace("###",reward_ticket.ToString(AppConfig.kScoreFormat)).Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.tickets.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BTN_POSITIVE_TITLE").Replace("#REWARD_TYPE#",TextManager.GetText("MONEY_NAME_"+DorroRix.VedioRewardInfo.REWARD_TYPE.tickets.ToString())),
										TextManager.GetText("CONFIRM_REVIEW_BTN_NEGATIVE_TITLE")
											);
			} else {
				confirmReview.setText(	TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_TITLE"),
											TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_BODY"),
											TextManager.GetText("CONFIRM_REVIEW_NO_REWARD_BTN_POSITIVE_TITLE"),
											TextManager.GetText("CONFIRM_REVIEW_BTN_NEGATIVE_TITLE")
											);
			}

			yield return StartCoroutine(confirmReview.show());
			if( confirmReview.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive )
			{	
				// The reward becomes claimable by coRewardForReviewIfNeeded 60 seconds from now,
				// on the OSTimeManager clock.
				setRewardTimer(KDF_REVIEW_REWARD, 60);
				if (reward_coin > 0)
				{
					UIMCSMessageBox box = KKHomeTools.createMsgBox(	TextManager.GetText("REVEIW_REWARD_INFO_TITLE"),
											TextManager.GetText("REVEIW_REWARD_INFO_BODY"),
											TextManager.GetText("DIALOG_OK"),
											string.Empty,
											"panel message box"
											);
					// The coin-reward info box is shown and closed before the store page opens.
					yield return StartCoroutine(box.show());
					box.close();
				}
				print("open review:"+GameUtil.playStoreReviewURL());
				Application.OpenURL(GameUtil.playStoreReviewURL());
			}

			confirmReview.close();
		}

	}

	public IEnumerator coRewardForReviewIfNeeded() 
	{
		if (shouldRewardForReview())
		{
			// With no timer set, the stored time is DateTime.MaxValue, so no claim is made.
			if (OSTimeManager.instance.UTCNow > getRewardTime(KDF_REVIEW_REWARD))
			{
				string url = null;
				if (reward_coin>0) {
					url = DorroRix.OSURL.addInfo(
						"type","review",
						"reward_type",DorroRix.VedioRewardInfo.REWARD_TYPE.coins.ToString(),
						"reward_value",reward_coin
					).getURL("receive_reward",false);
				} else 
				if (reward_ticket>0) {
					url = DorroRix.OSURL.addInfo(
						"type","review",
						"reward_type",DorroRix.VedioRewardInfo.REWARD_TYPE.tickets.ToString(),
						"reward_value",reward_ticket
					).getURL("receive_reward",false);
				}

				// url stays null when both rewards are 0, and then no request is sent and the
				// timer is left unchanged.
				if (!string.IsNullOrEmpty(url)) {
					MCSWWW www = new MCSWWW(url);
					yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
					if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
					{
						Hashtable r = (Hashtable) DorroRix.MiniJSON.jsonDecode(www.www.text);
						GameProgressManager.GetInstance().syncResult(r);
						// Marking the current client version as reviewed stops
						// shouldRewardForReview from passing again for this version.
						user_reviewed_version = OS_ClientVersion.instance.ClientVersion+BRANELORServerUtil.instance.get_api_tail();
						// 315360000 seconds is 3650 days, which pushes the claim time far into the
						// future. A failed request sets the same time, so it is not retried
						// either.
						setRewardTimer(KDF_REVIEW_REWARD, 315360000);
					}
					else {
						setRewardTimer(KDF_REVIEW_REWARD, 315360000);
					}
				}
			}
		}
	}

	public System.DateTime getRewardTime(string key)
	{
		if (rewardTimes == null)
		{
			rewardTimes = new Hashtable();
		}

		if (!rewardTimes.ContainsKey(key))
		{
			rewardTimes.Add(key,System.DateTime.MaxValue);
		}
		return (System.DateTime)rewardTimes[key];
	}

	public void setRewardTimer(string key, int n) {
		setRewardTime(key,OSTimeManager.instance.UTCNow.AddSeconds(n));
		// The UTC time is saved as DateTime.ToBinary text so restoreRewardTimer can rebuild it
		// with FromBinary.
		PlayerPrefs.SetString(key,getRewardTime(key).ToBinary().ToString());
		PlayerPrefs.Save();
	}

	public void restoreRewardTimer(string key) {
		if (rewardTimes == null)
		{
			rewardTimes = new Hashtable();
		}
		if (!PlayerPrefs.GetString(key,string.Empty).Equals(string.Empty))
		{
			// An empty saved value falls through to MaxValue in the else branch, so an unsaved key
			// means nothing to claim.
			rewardTimes[key] = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(key,string.Empty)));
		} else {
			rewardTimes[key] = System.DateTime.MaxValue;
		}
	}
	void setRewardTime(string key,System.DateTime val)
	{
		if (rewardTimes == null)
		{
			rewardTimes = new Hashtable();
		}
		if (!rewardTimes.ContainsKey(key))
		{
			rewardTimes.Add(key,System.DateTime.MaxValue);
		}
		rewardTimes[key] = val;

	}

}
