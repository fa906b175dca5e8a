/*
 * Shows the player's reputation level, a progress bar and a score/target label. Start and
 * onReputationLevelChanged take the current level's span from OS_PlayerLevelDB, and
 * onAcquireReputationLevelScore adds score in GameProgressManager, redraws the bar and recomputes
 * the span once the score reaches the next level's threshold.
 */
using UnityEngine;

public class ReputationLevelControl : MonoBehaviour {

	public UILabel lblRepuatationLevel;
	public UISlider sprReputationLevelBar;
	public UILabel lblRepucationProgressVal;

	private int repucationLevelStartVal;
	private int repucationLevelEndVal;

	public GameObject levelupSignPrefab;

	private GameProgressManager pm;


	void Start () {
		onReputationLevelChanged();
	}

	public void onReputationLevelChanged(){
		// The level reached and its span come from the player level table of the level data.
		int level = OS_Player.instance.level;
		repucationLevelStartVal = OS_PlayerLevelDB.instance.getLevelExp(level);
		repucationLevelEndVal = OS_PlayerLevelDB.instance.getLevelExp(level + 1);
		lblRepuatationLevel.text = level.ToString();
		 updateBar();
	}

	public void onAcquireReputationLevelScore(int levelScore){
		GameProgressManager.GetInstance().ReputationLevelScore += levelScore;
		updateBar();
		// The span is read again from OS_Player.instance.level, which this class never changes, so
		// the bar only moves to a new span once that level has risen.
		if(GameProgressManager.GetInstance().ReputationLevelScore >= repucationLevelEndVal){
			onReputationLevelChanged();

			doShowSign();

		}
	}

	void updateBar(){
		int currentLevelExp = GameProgressManager.GetInstance().ReputationLevelScore;
		// InverseLerp maps the score into 0..1 and clamps it; e.g. start 100, end 200 and score
		// 150 give 0.5.
		sprReputationLevelBar.sliderValue = Mathf.InverseLerp(repucationLevelStartVal, repucationLevelEndVal, currentLevelExp);

		lblRepucationProgressVal.text = currentLevelExp.ToString(AppConfig.kScoreFormat) +"/"+repucationLevelEndVal.ToString(AppConfig.kScoreFormat);


	}

	public void doShowSign(){
	}

}
