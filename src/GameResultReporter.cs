/*
 * Queues finished game results and reports each one to the server's "end_game" request, dropping
 * it from the list only once the request comes back ok. Each call to addGameResult starts a
 * coroutine pass that walks the list from last to first, building the query from the result plus
 * login, progress and player data. An ok reply is decoded as JSON and passed to
 * GameProgressManager.syncResult. Results that fail, or that meet no active session, stay queued
 * for a later pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorroRix;

public class  GameResultReporter : MonoSingletonBase<GameResultReporter >
{
	public			List<GameResultInfo>	gameResultInfos;
	/// <summary>
	/// True while a pass runs; later passes wait on it before starting.
	/// </summary>
	bool processing;

	public	GameResultReporter()
	{

	}

	new void Awake()
	{
		base.Awake ();
		// Keeps the object, and so the queued results, across scene loads.
		DontDestroyOnLoad (this);
	}

	public void	addGameResult(GameResultInfo gameResultInfo)
	{
		gameResultInfos.Add(gameResultInfo);

		// Every added result starts a new pass over the whole list, so results left from earlier
		// passes are retried too. Passes run one after another.
		StartCoroutine(coProcessGameResult());
	}

	IEnumerator coProcessGameResult()
	{
		// A pass waits for the one still running, so no result is sent twice and no index goes stale.
		while (processing) yield return null;
		processing = true;
		int	i=gameResultInfos.Count -1;
		while(i >=0)
		{
			GameResultInfo	gameResultInfo = gameResultInfos[i];
			if (OS_LoginManager.instance.HasActiveSession)
			{
				// Guests send the session uid, others BRANELORFacebookManager's uid.
				var uid = OS_LoginManager.instance.IsGuestLogin ? OS_LoginManager.instance.activeSession.uid : BRANELORFacebookManager.instance.uid();
				var score = gameResultInfo.TotalScore;
				var coins = gameResultInfo.TotalCoin;
				float elapsed = (float)gameResultInfo.PlayTime;
				var expDelta = gameResultInfo.TotalExp;
				var area_id = gameResultInfo.Area_id;
				var level_id = gameResultInfo.Level_id;
				var clear_rank = gameResultInfo.Clear_rank;

				var gameId = gameResultInfo.GameID;
				var round = GameProgressManager.GetInstance().Round;
				var commander_id = OS_PlayerData.instance.primaryCommanderInventoryId;
				var is_guest = OS_LoginManager.instance.IsGuestLogin ? "1" : "0";
				var now = OSTimeManager.instance.UTCNow.ToUniversalTime().ToString ("yyyy-MM-dd HH:mm:ss"); 

				// The same score is sent as both round_best_score and score.
				var url = OSURL.addInfo (new object[]{ 
					"game_id", gameId,
					"round", round,
					"round_best_score", score,
					"reputation_score", expDelta,
					"coins", coins,
					"elapsed_time", elapsed,
					"score", score,
					"area_id", area_id,
					"level_id", level_id, 
					"clear_rank", clear_rank,
					"commander_id", commander_id,
					"is_guest", is_guest,
					"now", now,
					"is_local_game", BRANELORSysUtil.boolTo10(gameResultInfo.isLocalGame)
				}).getURL ("end_game", false);
				
				MCSWWW www = new MCSWWW (url);
				yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
				if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
				{
					var r = (Hashtable)MiniJSON.jsonDecode (www.www.text);
					GameProgressManager.GetInstance ().syncResult (r);
					// Any status other than ok leaves the result in the list.
					gameResultInfos.Remove(gameResultInfo);
				}
			}
			else
			{
				Debug.LogError("game result can't be processed due to  missing user info");
			}
			// Waits one frame before moving to the next entry.
			yield return null;
			i--;
		}
		processing = false;
	}
}
