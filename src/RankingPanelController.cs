/*
 * Fills the ranking scroll panel and a "your info" panel. showRanking waits while the scroll panel
 * fills its grid for the all-players category. displayMyInfo writes the position and the scores
 * using AppConfig.kScoreFormat. A game-ready click is forwarded to KKHomeManager.
 */
using UnityEngine;
using System.Collections;

public class RankingPanelController : MonoBehaviour {

	public UIMCSScrollPanelRanking scrollPanel;
	public KKProfileImgLoader photoLoader;


	//info
	public UILabel lbl_myPosition;
	public UILabel lbl_score;
	public UILabel lbl_highscore;
    public UILabel lbl_level;
	public UIPanel pnlYourInfo;
	public void OnEnable() { 
		BRANELORFacebookManager.OnLogout += this.onLogout;
	}
	
	public void OnDisable() {
		BRANELORFacebookManager.OnLogout -= this.onLogout;
	}

	/// <summary>
	/// The level shown is the local player's, not ku's. The info panel is shown once it is
	/// filled.
	/// </summary>
	public void displayMyInfo(int position, BRANELORSocialUser ku)		
	{
		lbl_myPosition.text = position.ToString();
		// ku must not be null, since its score and highscore are read directly.
		lbl_score.text = ku.score.ToString(AppConfig.kScoreFormat);
		lbl_highscore.text = ku.highscore.ToString(AppConfig.kScoreFormat);
		lbl_level.text = OS_Player.instance.level.ToString();
		pnlYourInfo.gameObject.SetActive(true);
	}

	public IEnumerator showRanking()
	{
		yield return StartCoroutine(scrollPanel.coFillGrids(UI_RankingCategoryTab.RANKING_CATEGORY.all));	
	}

	public void onLogout() {}

	private void onNeedUpdateContents() {
	}

	private void onClickGameReady() {
		KKHomeManager.instance.doGameReady();
	}
}
