/*
 * Holds a versus-mode result: coin with its bonus percentage, clear rank, victory flag, earned
 * battle points and the two players' unit and HP states. Unlike the other modes, no spot-event
 * value is added to the coin percentage.
 */
using UnityEngine;

public class GameResultInfoVS
{
#region vs_mode
	public GameResultInfoVS (string game_id,  float coin, float extraCoinPer, int clear_rank, int vs_battle_point, bool is_victory ,OS_VSPlayer challenger ,OS_VSPlayer challengee , float challengee_coin_base)
	{
		GameID = game_id;
		
		BaseCoin = new BRANELORIntNumber ();
		ExtraCoinPercent = new BRANELORIntNumber ();
		Clear_rank = clear_rank;
		IsVictory = is_victory;
		
		// Both coin inputs are truncated to int before storage.
		BaseCoin.setValue((int)coin);
		ExtraCoinPercent.setValue((int)extraCoinPer);
		
		this.challenger = challenger;
		this.challengee = challengee;
		this.challengee_coin_base = challengee_coin_base;
		vsBattlePoint = vs_battle_point;
	}
#endregion

	public BRANELORIntNumber BaseCoin{ get; set; }

	public BRANELORIntNumber ExtraCoinPercent{ get; set; }

	public int Clear_rank{ get; set; }

	public bool IsVictory{ get; set; }

	public string GameID{ get; set; }


	public int vsBattlePoint{ get;set; }//獲得バトルポイント


	public int TotalCoin {
		get{ 
			// challengee_coin_base is not part of this total; 200 coins at 15 percent give 230.
			return BaseCoin.Hidden() + BaseCoin.Hidden() * ExtraCoinPercent.Hidden() / 100;
		}
	}


	public OS_VSPlayer challenger;//自分
	public OS_VSPlayer challengee;//敵
	public float challengee_coin_base;//敵がダウンしたときに獲得できるコイン(倍率効きません)
}


[System.Serializable]
public class OS_VSPlayer
{
	public string uid;

	public int unit_total;//総ユニット数
	public int unit_remaining;//撃墜されていないユニット数

	public float hp_total;//総ユニットのHPの合計
	public float hp_remaining;//撃墜されていない総ユニットのHPの合計
}
