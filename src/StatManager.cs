/*
 * Sends one game result to the play-statistics server as an HTTP GET. reportGameResult gathers the
 * player's id and nickname, escapes the nickname, and yields on coReportGameResult. That coroutine
 * clears the nickname for non-GM players, puts every statistic into the query string and sends it
 * with WWW without reading the reply. The component lives on a GameObject created on first use
 * through Instance and kept across scene loads.
 */
using UnityEngine;
using System.Collections;
using System;
using Prime31;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using JsonFx.Json;
using DorroRix;

/// <summary>
/// http 통신을 통한 게임 통계 전송 기능
/// </summary>
public class StatManager : MonoBehaviour { 
	
   
    /// <summary>
    /// Only the Instance getter assigns this; Awake does not. A StatManager placed in a scene is
    /// therefore not the one GetInstance returns.
    /// </summary>
    private static StatManager instance;
    /// <summary>
    /// PlayerPrefs key under which getGUID keeps the generated device GUID.
    /// </summary>
    private static string guid_key = "_BRANELOR_GUID";

    private static StatManager Instance
    {
        get
        {
            // The first access creates a GameObject named StatManager and adds this component to
            // it. Awake then marks the object to survive scene loads.
            if (instance == null)
            {
                GameObject go = new GameObject("StatManager");
                instance = go.AddComponent(typeof(StatManager)) as StatManager;
            }

            return instance;
        }
    }

    void Awake()
    {
        // Keeps the object through scene changes, so a report coroutine running on it is not
        // stopped when a scene unloads.
        DontDestroyOnLoad(this);
    }

    public static StatManager GetInstance()
    {
        return Instance;
    }

    void Start()
    {
        // Prints a new random GUID on each start; this is not the one stored by getGUID.
        print(Guid.NewGuid().ToString());
    }

    string getGUID()
    {
        // Returns the stored GUID, creating and saving one on the first call, so the value stays
        // the same across launches until PlayerPrefs is cleared. The value is a 36-character
        // string of hex groups sized 8-4-4-4-12.
        if (PlayerPrefs.HasKey(guid_key))
        {
            return PlayerPrefs.GetString(guid_key);
        }
        else
        {
            PlayerPrefs.SetString(guid_key, System.Guid.NewGuid().ToString());
            PlayerPrefs.Save();
            return PlayerPrefs.GetString(guid_key);
        }
    }

	/// <summary>
	/// Public entry point; it reads user_id and nickname from BRANELORFacebookManager.instance.localuser, so
	/// both keys must be present before a report is sent.
	/// </summary>
	public IEnumerator reportGameResult(int weapon,int score, int playtime, int star, int distance, int exp, int plane, int player_exp, int kill,int thunder_strike_score_delta,int thunder_strike_cnt,int kill_score,float enemy_01_hp_avg,float enemy_02_hp_avg,float enemy_03_hp_avg,float enemy_04_hp_avg,float enemy_05_hp_avg,float enemy_06_hp_avg,float enemy_07_hp_avg,float enemy_08_hp_avg,float enemy_09_hp_avg,float enemy_10_hp_avg,int e_01_cnt,int e_02_cnt,int e_03_cnt,int e_04_cnt,int e_05_cnt,int e_06_cnt,int e_07_cnt,int e_08_cnt,int e_09_cnt,int e_10_cnt,float transport_01_hp_avg , float transport_02_hp_avg, float boss_01_hp_avg, float boss_02_hp_avg,int transport_01_cnt,int transport_02_cnt,int boss_01_cnt,int boss_02_cnt,int sonic_rush_1km,int sonic_rush_2km,int sonic_rush_item_cnt,int sonic_rush_1km_score_delta,int sonic_rush_2km_score_delta,int sonic_rush_item_score_delta,int level_progress,float damage_total_by_player,float damage_total_by_pet,int active_pet,int active_character,int active_pet_level,int item_powerup_cnt,int item_powerup_score_delta,int item_star_cnt,int item_star_delta,int item_exp_cnt,int item_exp_delta,int item_hp_cnt,int item_hp_delta,int total_game_time,int total_round_cnt, int coins, int bills)
	{
		// StartCoroutine runs the upload on this component and the yield waits for it to finish.
		// The caller must therefore run reportGameResult as a coroutine too, or nothing is sent.
		// The nickname goes through encodeUnicodeStringU and is then URL-escaped, while user_id is
		// passed unchanged.
		yield return StartCoroutine(coReportGameResult(weapon,score, playtime, BRANELORFacebookManager.instance.localuser["user_id"].ToString(), WWW.EscapeURL(BRANELORSysUtil.encodeUnicodeStringU(BRANELORFacebookManager.instance.localuser["nickname"].ToString())), star, distance, exp, plane, player_exp, kill, thunder_strike_score_delta, thunder_strike_cnt, kill_score, enemy_01_hp_avg, enemy_02_hp_avg, enemy_03_hp_avg, enemy_04_hp_avg, enemy_05_hp_avg, enemy_06_hp_avg, enemy_07_hp_avg, enemy_08_hp_avg, enemy_09_hp_avg, enemy_10_hp_avg, e_01_cnt, e_02_cnt, e_03_cnt, e_04_cnt, e_05_cnt, e_06_cnt, e_07_cnt, e_08_cnt, e_09_cnt, e_10_cnt,transport_01_hp_avg, transport_02_hp_avg, boss_01_hp_avg, boss_02_hp_avg, transport_01_cnt, transport_02_cnt, boss_01_cnt, boss_02_cnt,sonic_rush_1km,sonic_rush_2km,sonic_rush_item_cnt,sonic_rush_1km_score_delta,sonic_rush_2km_score_delta,sonic_rush_item_score_delta,level_progress,damage_total_by_player,damage_total_by_pet,active_pet,active_character,active_pet_level,item_powerup_cnt,item_powerup_score_delta,item_star_cnt,item_star_delta,item_exp_cnt,item_exp_delta,item_hp_cnt,item_hp_delta,total_game_time,total_round_cnt,coins,bills));
	}

	/// <summary>
	/// Takes the same values as reportGameResult, with user and user_name inserted after playtime.
	/// Every argument is positional and many share a type. Adding a statistic means changing both
	/// signatures, the forwarding call and the query string, all in the same order.
	/// </summary>
	IEnumerator coReportGameResult(int weapon,int score, int playtime ,string user,string user_name,int star,int distance,int exp,int plane, int player_exp,int kill,int thunder_strike_score_delta,int thunder_strike_cnt,int kill_score,float enemy_01_hp_avg,float enemy_02_hp_avg,float enemy_03_hp_avg,float enemy_04_hp_avg,float enemy_05_hp_avg,float enemy_06_hp_avg,float enemy_07_hp_avg,float enemy_08_hp_avg,float enemy_09_hp_avg,float enemy_10_hp_avg,int e_01_cnt,int e_02_cnt,int e_03_cnt,int e_04_cnt,int e_05_cnt,int e_06_cnt,int e_07_cnt,int e_08_cnt,int e_09_cnt,int e_10_cnt,float transport_01_hp_avg ,float transport_02_hp_avg,float boss_01_hp_avg,float boss_02_hp_avg,int transport_01_cnt, int transport_02_cnt, int boss_01_cnt, int boss_02_cnt, int sonic_rush_1km, int sonic_rush_2km, int sonic_rush_item_cnt,int sonic_rush_1km_score_delta,int sonic_rush_2km_score_delta,int sonic_rush_item_score_delta,int level_progress,float damage_total_by_player,float damage_total_by_pet,int active_pet,int active_character,int active_pet_level,int item_powerup_cnt, int item_powerup_score_delta, int item_star_cnt, int item_star_delta, int item_exp_cnt, int item_exp_delta, int item_hp_cnt, int item_hp_delta, int total_game_time, int total_round_cnt, int coins, int bills)
	{
		// Only GM players send their nickname; for everyone else user_name is sent empty.
		if (!GameProgressManager.GetInstance().isGM)
		{
			user_name = string.Empty;
		}
		string cmd = "stat";
		// Each value becomes name=value in the query; for example, score 1500 and weapon 2 give
		// "&score=1500&weapon=2". Apart from the nickname nothing is escaped, and floats use the
		// current culture's number formatting. The host comes from BRANELORServerUtil and the path
		// from AppConfig.
		string url = "http://" + BRANELORServerUtil.instance.get_url_playstat_server() + "/" + AppConfig.IXVOVAN_URL_GS_LOG +
			"?appid="+DorroRixSettings.config.app_id+"&cmd="+cmd+"&user=" + user + "&user_name=" + user_name + "&playtime="+playtime+"&score=" + score +
			"&weapon=" + weapon +
			"&star=" + star +
			"&distance=" + distance+
			"&exp=" + exp +
			"&plane=" + plane +
            "&player_exp="+ player_exp +
			"&kill=" + kill +
			"&version=" + OS_ClientVersion.instance.ClientVersion+
			"&thunder_strike_score_delta="+thunder_strike_score_delta+
			"&thunder_strike_cnt="+thunder_strike_cnt+
			"&kill_score="+kill_score+
			"&enemy_01_hp_avg="+enemy_01_hp_avg+
			"&enemy_02_hp_avg="+enemy_02_hp_avg+		
			"&enemy_03_hp_avg="+enemy_03_hp_avg+		
			"&enemy_04_hp_avg="+enemy_04_hp_avg+		
			"&enemy_05_hp_avg="+enemy_05_hp_avg+		
			"&enemy_06_hp_avg="+enemy_06_hp_avg+		
			"&enemy_07_hp_avg="+enemy_07_hp_avg+		
			"&enemy_08_hp_avg="+enemy_08_hp_avg+		
			"&enemy_09_hp_avg="+enemy_09_hp_avg+					
			"&enemy_10_hp_avg="+enemy_10_hp_avg+
			"&e_01_cnt="+e_01_cnt+
			"&e_02_cnt="+e_02_cnt+		
			"&e_03_cnt="+e_03_cnt+		
			"&e_04_cnt="+e_04_cnt+		
			"&e_05_cnt="+e_05_cnt+		
			"&e_06_cnt="+e_06_cnt+		
			"&e_07_cnt="+e_07_cnt+		
			"&e_08_cnt="+e_08_cnt+		
			"&e_09_cnt="+e_09_cnt+		
			"&e_10_cnt="+e_10_cnt+
			"&transport_01_hp_avg="+transport_01_hp_avg+
			"&transport_02_hp_avg="+transport_02_hp_avg+		
			"&boss_01_hp_avg="+boss_01_hp_avg+		
			"&boss_02_hp_avg="+boss_02_hp_avg+
			"&transport_01_cnt="+transport_01_cnt+
			"&transport_02_cnt="+transport_02_cnt+		
			"&boss_01_cnt="+boss_01_cnt+		
			"&boss_02_cnt="+boss_02_cnt+
			"&sonic_rush_1km="+sonic_rush_1km+
			"&sonic_rush_2km="+sonic_rush_2km+		
			"&sonic_rush_item_cnt="+sonic_rush_item_cnt+		
			"&sonic_rush_1km_score_delta="+sonic_rush_1km_score_delta+		
			"&sonic_rush_2km_score_delta="+sonic_rush_2km_score_delta+	
			"&sonic_rush_item_score_delta="+sonic_rush_item_score_delta+
			"&level_progress="+level_progress+
			"&damage_total_by_player="+damage_total_by_player+		
			"&damage_total_by_pet="+damage_total_by_pet+		
			"&active_pet="+active_pet+		
			"&active_character="+active_character+		
			"&active_pet_level="+active_pet_level+	
			"&item_powerup_cnt="+item_powerup_cnt+
			"&item_powerup_score_delta="+item_powerup_score_delta+
			"&item_star_cnt="+item_star_cnt+		
			"&item_star_delta="+item_star_delta+		
			"&item_exp_cnt="+item_exp_cnt+		
			"&item_exp_delta="+item_exp_delta+	
			"&item_hp_cnt="+item_hp_cnt+		
			"&item_hp_delta="+item_hp_delta+
			"&total_game_time="+total_game_time +
			"&total_round_cnt=" + total_round_cnt+
			"&coins=" + coins +
			"&bills=" + bills;

				// Sandbox builds print the full request URL for checking.
				if (AppConfig.isSandBox)
						print("playlog:"+url);
		

		// Constructing WWW with only a URL starts a GET request at once.
		WWW www = new WWW(url);

		// Suspends the coroutine until the request finishes or fails.
		yield return www;

		// A failed request ends the report quietly, and a successful reply is never read. The
		// caller gets no result either way, and nothing is retried.
		if (www.error != null) {
			yield break;
		}
		
	}
	
	} // class end
