/*
 * Holds one game's result, with its base score, coin, experience and play time kept as
 * ObscuredFloat, and works out the totals from them each time they are read. The constructor
 * either keeps the given game ID or, for a local game, makes a fresh GUID. It also folds the
 * current spot-event bonuses into each extra percentage. Because the totals are computed on every
 * read, changing a base or percent field changes them at once.
 */
namespace DorroRix
{
	using System;
	using UnityEngine;
	using CodeStage.AntiCheat.ObscuredTypes;

	[System.Serializable]
	public class GameResultInfo
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="DorroRix.GameResultInfo"/> class.
        /// </summary>
        /// <param name="score">Score.</param>
        /// <param name="coin">Coin.</param>
        /// <param name="exp">レベル経験値、Exp.</param>
        /// <param name="extraScorePer">Extra score per.</param>
        /// <param name="extraCoinPer">Extra coin per.</param>
		public GameResultInfo(
            string game_id,
			float score,
			float coin ,
			float exp,
			float playTime,
			float extraScorePer,
			float extraCoinPer,
			float ExtraExpPer,
			string area_id, string level_id,
			int clear_rank, bool is_game_cleared,
			bool isGameIDLocal = false)
		{
			// A local game gets a new GUID here and game_id is ignored; isLocalGame records which
			// path was taken.
			if ( isGameIDLocal ) {
				GameID = Guid.NewGuid().ToString();
			} else {
				GameID = game_id;
			}

			Area_id = area_id;
			Level_id = level_id;
			Clear_rank = clear_rank;
			IsGameCleared = is_game_cleared;

			BaseScore = (ObscuredFloat)score;
			BaseCoin = (ObscuredFloat)coin;
			BaseExp = (ObscuredFloat)exp;
			PlayTime = (ObscuredFloat)playTime;
			// The spot-event value is truncated to int before it is added, so an event worth 12.7
			// added to a caller's 5 gives 17 percent.
			ExtraScorePercent = (ObscuredFloat)(extraScorePer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"score"));
			ExtraCoinPercent = (ObscuredFloat)(extraCoinPer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"coins"));
			ExtraExpPercent = (ObscuredFloat)(ExtraExpPer + (int)OS_SpotEventManager.instance.getSpotEventValueEffective(@"exp"));

			isLocalGame = isGameIDLocal;
		}

		public int TotalScore
		{
			get { return (int)((float)BaseScore + ClearBonusScore + BonusScore ); }
		}
	
		public int BonusScore
		{
			// Truncated after applying the percentage: base 1000 at 15 percent gives 150, and
			// TotalScore becomes 1150.
			get { return (int)((float)BaseScore * (float)ExtraScorePercent / 100f); }
	}
	
		public int ClearBonusScore {
			get{
				return 0;
			}
		}

		public float TotalBonusScoreRate
		{
			get
			{
				if ( BaseScore > 0 ) {
					// With ClearBonusScore at 0 this is BonusScore over BaseScore, so 150 over
					// 1000 gives 0.15; a zero or negative base returns 0 instead of dividing.
					return (ClearBonusScore + BonusScore ) * 1f / (float)BaseScore;
				}
				return 0;
			}
		}

		public int TotalCoin
		{
			get { return (int)((float)BaseCoin + (float)BaseCoin * (float)ExtraCoinPercent / 100f); }
		}
	
		public int TotalExp
		{
			// The bonus is truncated on its own before the add: base 33 at 10 percent adds 3,
			// giving 36.
			get { return (int)((float)BaseExp + (int)((float)BaseExp * (float)ExtraExpPercent / 100f)); }
		}
		
		public ObscuredFloat BaseScore ;
		public ObscuredFloat BaseCoin ;
		public ObscuredFloat BaseExp ;
		public ObscuredFloat PlayTime ;
		public ObscuredFloat ExtraScorePercent ;
		public ObscuredFloat ExtraCoinPercent ;
		public ObscuredFloat ExtraExpPercent ;

		public string Area_id ;
		public string Level_id ;
		public int Clear_rank ;
		public bool IsGameCleared ;
		public string GameID ;
		
		public bool isLocalGame ;
	}
}
