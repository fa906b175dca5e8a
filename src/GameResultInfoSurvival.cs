/*
 * Holds one survival-mode result in BRANELORIntNumber fields, built the same way as the run-mode
 * result. Inputs are truncated to int when stored, and spot-event values are added to the
 * percentages. Totals are worked out on each read through Hidden(). Its clear bonus depends on
 * kill count only, with no distance part.
 */
using UnityEngine;

public class GameResultInfoSurvival
{
	public GameResultInfoSurvival (string game_id, float score, float coin, float exp, float playTime, float extraScorePer, float extraCoinPer, float ExtraExpPer, int kill_cnt)
	{
		GameID = game_id;
		
		BaseScore = new BRANELORIntNumber ();
		BaseCoin = new BRANELORIntNumber ();
		BaseLevelScore = new BRANELORIntNumber ();
		PlayTime = new BRANELORIntNumber ();
		ExtraScorePercent = new BRANELORIntNumber ();
		ExtraCoinPercent = new BRANELORIntNumber ();
		ExtraExpPercent = new BRANELORIntNumber ();
	
		KillCnt = kill_cnt;
		
		BaseScore.setValue((int)score);
		BaseCoin.setValue((int)coin);
		BaseLevelScore.setValue((int)exp);
		PlayTime.setValue((int)playTime);
		// The caller's percentage and the spot-event value are each truncated to int before they
		// are added.
		ExtraScorePercent.setValue((int)extraScorePer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"score"));
		ExtraCoinPercent.setValue((int)extraCoinPer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"coins"));
		ExtraExpPercent.setValue((int)ExtraExpPer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"exp"));
	}
	
	public BRANELORIntNumber BaseScore { get; set; }
	
	public BRANELORIntNumber BaseCoin{ get; set; }
	
	public BRANELORIntNumber BaseLevelScore{ get; set; }
	
	public BRANELORIntNumber PlayTime{ get; set; }
	
	public BRANELORIntNumber ExtraScorePercent{ get; set; }
	
	public BRANELORIntNumber ExtraCoinPercent{ get; set; }
	
	public BRANELORIntNumber ExtraExpPercent{ get; set; }
	
	public int KillCnt{ get; set; }
	

	public string GameID{ get; set; }
	
	public int TotalScore {
		get{ 
			return BaseScore.Hidden() + ClearBonusScore + BonusScore;
		}
	}
	
	public int BonusScore {
		get{ 
			return (int)((BaseScore.Hidden() * ExtraScorePercent.Hidden()) / 100.0f);
		}
	}
	
	public int ClearBonusScore {
		get{
			// Kills are capped at 500, giving at most half of BaseScore: 200 kills on base 2000
			// give 400.
			return (int)(BaseScore.Hidden() *  Mathf.Min(500 ,KillCnt ) /1000f );
		}
	}
	
	public float TotalBonusScoreRate
	{
		get
		{
			if (BaseScore.Hidden() > 0) {
				// A zero or negative base score returns 0 instead of dividing.
				return (ClearBonusScore + BonusScore) * 1f / BaseScore.Hidden();
			}
			return 0;
		}
	}
	
	public int TotalCoin {
		get{ 
			return BaseCoin.Hidden() + BaseCoin.Hidden() * ExtraCoinPercent.Hidden() / 100;
		}
	}
	
	public int TotalLevelScore {
		get{ 
			// Integer division floors the bonus: 250 at 10 percent adds 25, while 9 at 10 percent
			// adds 0.
			return BaseLevelScore.Hidden() + BaseLevelScore.Hidden() * ExtraExpPercent.Hidden() / 100;
		}
	}
}
