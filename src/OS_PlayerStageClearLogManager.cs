using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's best result per stage, from the server's replies ("stage_clear_logs"); the ball run
/// is played on the default stage.
/// </summary>
public class OS_PlayerStageClearLogManager
{
	public class StageClearLog
	{
		public string area_id;
		public string level_id;
		public int best_score;
		public int clear_rank;
	}

	static OS_PlayerStageClearLogManager _instance;
	public static OS_PlayerStageClearLogManager instance { get { return _instance ?? (_instance = new OS_PlayerStageClearLogManager()); } }
	public static event Action OnStageClearLogUpdated;

	public string defaultAreaId = "1";
	public string defaultLevelId = "1";
	public List<StageClearLog> logs = new List<StageClearLog>();

	public void syncData(Hashtable r)
	{
		ArrayList rows = r["stage_clear_logs"] as ArrayList;
		if (rows == null) return;
		logs.Clear();
		foreach (Hashtable row in rows)
			logs.Add(new StageClearLog { area_id = row.getString("area_id"), level_id = row.getString("level_id"), best_score = row.getInt("best_score"), clear_rank = row.getInt("clear_rank") });
		// The round's best score is also what the run's best labels read.
		PlayerPrefs.SetInt("best", getDefaultStageClearLog().best_score);
		PlayerPrefs.Save();
		if (OnStageClearLogUpdated != null) OnStageClearLogUpdated();
	}

	public StageClearLog getDefaultStageClearLog()
	{
		return logs.Find(l => l.area_id == defaultAreaId && l.level_id == defaultLevelId) ?? new StageClearLog { area_id = defaultAreaId, level_id = defaultLevelId };
	}
}
