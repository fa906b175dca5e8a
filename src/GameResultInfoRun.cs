/*
 * Holds one run-mode result, storing each base value and percentage in its own BRANELORIntNumber
 * and reading them back through Hidden() whenever a total is asked for. The constructor casts
 * every float input to int before storing it. It also adds the current spot-event values to the
 * three percentages. Score gains both a percentage bonus and a clear bonus built from kill count
 * and distance.
 */
using UnityEngine;

/// <summary>
/// Run-mode result. Values are held as integers in BRANELORIntNumber, so fractional inputs are
/// truncated when stored.
/// </summary>
public class GameResultInfoRun
{
	public GameResultInfoRun (string game_id, float score, float coin, float exp, float playTime, float extraScorePer, float extraCoinPer, float ExtraExpPer, int kill_cnt, float distance)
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
		Distance = distance ;

		BaseScore.setValue((int)score);
		BaseCoin.setValue((int)coin);
		BaseLevelScore.setValue((int)exp);
		PlayTime.setValue((int)playTime);
		// Both parts are truncated separately before the add, so 5.9 from the caller and an event
		// of 3.9 store 8.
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

	public float Distance{ get; set; }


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
			// Kills are capped at 500, so this bonus is at most half of BaseScore; 120 kills on
			// base 1000 give 120.
			int killBonus = (int)(BaseScore.Hidden() *  Mathf.Min(500 ,KillCnt ) /1000f );
			
			// Distance is capped at 5000 for at most another half; distance 2500 on base 1000
			// gives 250, so with 120 kills ClearBonusScore is 370.
			int distanceBonus =(int)(BaseScore.Hidden() *  Mathf.Min(5000 ,Distance ) /10000f );
			
			return killBonus + distanceBonus;
		}
	}



	public float TotalBonusScoreRate
	{
		get
		{
			if (BaseScore.Hidden() > 0) {
				// Counts both bonuses: a clear bonus of 370 and a percentage bonus of 150 on base
				// 1000 give 0.52.
				return (ClearBonusScore + BonusScore) * 1f / BaseScore.Hidden();
			}
			return 0;
		}
	}
	
	public int TotalCoin {
		get{ 
			// Integer arithmetic throughout, so the bonus is floored for positive values: 150
			// coins at 10 percent give 165, and 33 coins give 36.
			return BaseCoin.Hidden() + BaseCoin.Hidden() * ExtraCoinPercent.Hidden() / 100;
		}
	}
	
	public int TotalLevelScore {
		get{ 
			return BaseLevelScore.Hidden() + BaseLevelScore.Hidden() * ExtraExpPercent.Hidden() / 100;
		}
	}
}
