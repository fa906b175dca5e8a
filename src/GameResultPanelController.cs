/*
 * Result panel that receives a game result, resets its score labels, shows the cleared or failed
 * title and the combined bonus, and then starts an animation coroutine. The coroutine plays a star
 * animation chosen by clear rank, then counts total score, coins and experience up from zero with
 * a looping sound. It then fills the bonus rate labels and spot-event titles, and stops any
 * running recording. Start picks the reward or restart buttons by cleared state. Home and
 * game-ready clicks also stop recording. If a recording was stopped then or earlier, they ask
 * whether to open the sharing screen before moving on.
 */
using UnityEngine;
using System.Collections;
using KKSceneManager;

public class GameResultPanelController : BRANELOR_Shakable {
	public UILabel coinScore, expScore, totalScore, lblBonusScore, expBonusRate, coinBonusRate, scoreBonusRate, coinBonusTitle, scoreBonusTitle, expBonusTitle, lblMissionResultTitle;

	public UIImageButton btnGameStart;
	public UnityEngine.Animator animaterStar;
	public UIPanel pnlClearedOnly, pnlBtnsRestart, pnlBtnsReward;
	
	/// <summary>
	/// True when the end of the result animation stopped a running recording; reset when the user
	/// chooses to review it.
	/// </summary>
	bool recordForceStopped = false;

	/// <summary>
	/// Start reads this, so setGameResultInfo must run before Start.
	/// </summary>
	public DorroRix.GameResultInfo result {
		get;
		set;
	}

	#region MonoBehaviour

	void Start() {

		if(result.IsGameCleared) {
			pnlBtnsRestart.gameObject.SetActive(false);
			pnlBtnsReward.gameObject.SetActive(true);
		}
		else {
			pnlBtnsRestart.gameObject.SetActive(true);
			pnlBtnsReward.gameObject.SetActive(false);
		}
	}
	#endregion

	public void setGameResultInfo(DorroRix.GameResultInfo info) {
		result = info;
		updateScoreResult ();
	}
	public void updateScoreResult() {

		totalScore.text = "0";
		coinScore.text = "0";
		expScore.text = "0";

		scoreBonusRate.text = string.Empty;
		coinBonusRate.text = string.Empty;
		expBonusRate.text = string.Empty;

		coinBonusTitle.text = string.Empty;
		scoreBonusTitle.text = string.Empty;
		expBonusTitle.text = string.Empty;

		// Clear bonus and bonus are summed with thousands separators, for example 1000 + 250 shows
		// "1,250".
		lblBonusScore.text = string.Format("{0:#,0}", result.ClearBonusScore + result.BonusScore);

		lblMissionResultTitle.text = result.IsGameCleared? "MISSION CLEARED": "MISSION FAILED" ;
		pnlClearedOnly.gameObject.SetActive(result.IsGameCleared);

		StartCoroutine (doAnimation ());
	}
	
	IEnumerator doAnimation() {
		// Waits one frame before the star animation starts.
		yield return null;

		// Ranks 3, 2 and 1 fire their star trigger and wait 1.3, 1.0 and 0.6 seconds; any other
		// rank just waits 0.2 seconds.
		if(result.Clear_rank == 3) {
			animaterStar.SetTrigger("star_03");
		yield return new WaitForSeconds(1.3F);
		}
		else if(result.Clear_rank == 2) {
			animaterStar.SetTrigger("star_02");
			yield return new WaitForSeconds(1.0F);
		}
		else if(result.Clear_rank == 1) {
			animaterStar.SetTrigger("star_01");
			yield return new WaitForSeconds(0.6F);
		}
		else {
			yield return new WaitForSeconds(0.2F);
		}
		// iTween calls OnTweenScore on this GameObject with each intermediate value over one
		// second; the following wait matches that time, so the loop sound stops when counting
		// ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, 
											   "to", result.TotalScore,
											   "time", 1f,
			                                   "onupdate", "OnTweenScore"));
		AudioController.Play ("sfx_money_count_lp");
		yield return new WaitForSeconds(1f);
		AudioController.Stop ("sfx_money_count_lp");
		AudioController.Play ("sfx_money_count_done");

		
		// Coin and experience counts run one after another, half a second each.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, 
											   "to", result.TotalCoin,
			                                   "time", 0.5f,
			                                   "onupdate", "OnTweenCoin"));
		AudioController.Play ("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop ("sfx_money_count_lp");
		AudioController.Play ("sfx_money_count_done");


		iTween.ValueTo(gameObject, iTween.Hash("from", 0, 
											   "to", result.TotalExp,
			                                   "time", 0.5f,
			                                   "onupdate", "OnTweenExp"));
		AudioController.Play ("sfx_money_count_lp");
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop ("sfx_money_count_lp");
		AudioController.Play ("sfx_money_count_done");

		// TotalBonusScoreRate is a fraction scaled by 100, so 0.25 shows "BONUS 25%". The exp and
		// coin values are used as percentages directly, and only exp is rounded by the "0" format.
		scoreBonusRate.text = string.Format("BONUS {0:0}%", result.TotalBonusScoreRate * 100);
		expBonusRate.text = string.Format("BONUS {0:0}%", result.ExtraExpPercent);
		coinBonusRate.text = string.Format("BONUS {0}%", result.ExtraCoinPercent);
		
		// A spot-event title is shown only when the event is valid and its value is above zero;
		// otherwise the label is cleared.
		if (OS_SpotEventManager.instance.isEventValid ("coins") && 
		    OS_SpotEventManager.instance.getSpotEventValue ("coins")>0) {
			coinBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle ("coins");
		} else {
			coinBonusTitle.text = string.Empty;
		}
		if (OS_SpotEventManager.instance.isEventValid ("score") && 
		    OS_SpotEventManager.instance.getSpotEventValue ("score")>0) {
			scoreBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle ("score");
		} else {
			scoreBonusTitle.text = string.Empty;
		}

		if (OS_SpotEventManager.instance.isEventValid ("exp") && 
		    OS_SpotEventManager.instance.getSpotEventValue ("exp")>0) {
			expBonusTitle.text = OS_SpotEventManager.instance.getSpotEventTitle ("exp");
		} else {
			expBonusTitle.text = string.Empty;
		}

		// Runs last, after all counts and labels are done, and stores whether a recording was
		// stopped.
		handleExistingRecording ();
	}

	/// <summary>
	/// Every tween update plays a click sound and writes the value in the app's score format.
	/// </summary>
	void OnTweenExp(float amount) {
		AudioController.Play ("fx_home_button_click");
		expScore.text = amount.ToString (AppConfig.kScoreFormat);
	}
	void OnTweenCoin(float amount) {
		AudioController.Play ("fx_home_button_click");
		coinScore.text = amount.ToString (AppConfig.kScoreFormat);
	}
	void OnTweenScore(float amount) {
		AudioController.Play ("fx_home_button_click");
		totalScore.text = amount.ToString (AppConfig.kScoreFormat);
	}

	#region MonoBehaviour
	public void OnEnable() {
		BRANELORFacebookManager.OnLogout += onLogout;
	}
	public void OnDisable() {
		BRANELORFacebookManager.OnLogout -= onLogout;
	}
	#endregion

	public void onLogout() {
	}

	void onClickHome() {
		// True if a recording was still running at click time; either that or an earlier stop
		// triggers the review prompt.
		bool recording = stopRecordingIfNeeded ();
		if (recordForceStopped || recording) {
			StartCoroutine(
				KKHomeManager.instance.confirm ("Review your recording", 
			                                "You have recording you might want to share. Do you want to review it?", 
			                                delegate() {					
				// Yes opens the sharing modal and stays on this panel; No loads the home scene.
				recordForceStopped = false;
				Everyplay.ShowSharingModal();
			}, 
			delegate() {
				LoadSceneManager.LoadLevel("home");
			}, "YES", "NO")
			);
		} else {
			LoadSceneManager.LoadLevel("home");
		}
	}

	/// <summary>
	/// Opens the reward message box, waits for it to finish and close, then replaces the reward
	/// buttons with the restart buttons.
	/// </summary>
	IEnumerator onClickReward() {

		UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox> ("panel gacha stage clear reward");
		yield return StartCoroutine(win.show());
		win.close();

		pnlBtnsRestart.gameObject.SetActive(true);
		pnlBtnsReward.gameObject.SetActive(false);
	}

	void onClickGameReady() {
		bool recording = stopRecordingIfNeeded ();
		if (recordForceStopped || recording) {
			StartCoroutine(
				KKHomeManager.instance.confirm ("Review your recording", 
			                                "You have recording you might want to share. Do you want to review it?", 
			                                delegate() {
				recordForceStopped = false;
				Everyplay.ShowSharingModal();
			}, 
			delegate() {
				KKHomeManager.instance.doGameReady();
			}, "YES", "NO")
			);
		} else {
			KKHomeManager.instance.doGameReady();
		}
	}

	void postKakaoStory() {
		KKHomeManager.instance.doPostKakaoStory ();
	}

	void handleExistingRecording() {
		recordForceStopped = stopRecordingIfNeeded ();
	}

	/// <summary>
	/// Returns true only when a recording control exists and is recording; that recording is
	/// stopped before returning.
	/// </summary>
	bool stopRecordingIfNeeded() {
		BRANELOREveryPlayControl ep = FindObjectOfType<BRANELOREveryPlayControl> ();
		if (ep != null) {
			if (ep.isRecording) {
				FindObjectOfType<BRANELOREveryPlayControl> ().StopRecording ();
				return true;
			}
		}
		return false;
	}
}
