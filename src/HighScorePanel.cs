using UnityEngine;

public class HighScorePanel : DorroRix.MonoSingletonBase<HighScorePanel> {

	public BRANELORTweenLabel lblHighScore;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show()
	{
		// Resets to zero first so every show counts up from 0.
		lblHighScore.setValue(0);
		// Counts up to whichever is larger, the saved best or this run's score, truncated to int.
		lblHighScore.tweenValue(Mathf.Max(OS_PlayerStageClearLogManager.instance.getDefaultStageClearLog().best_score, (int)DorroRix.GameController.instance.toy.score),0.8f);
		this.GetComponent<GEAnimNGUI>().MoveIn();
	}



}
