using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The battle areas and stages of the level data ("level_areas"). The first area is always open; each
/// next one opens once the player has scored on a stage of the area before it (the stage clear log).
/// </summary>
public class OS_LevelResourceManager
{
	static OS_LevelResourceManager _instance;
	public static OS_LevelResourceManager instance { get { return _instance ?? (_instance = new OS_LevelResourceManager()); } }

	public List<OS_LevelAreaInfo> levelAreaInfos = new List<OS_LevelAreaInfo>();
	/// <summary>
	/// The stage being played: the first one until a VS round picks another.
	/// </summary>
	public OS_LevelInfo activeLevelInfo;

	OS_LevelResourceManager()
	{
		OS_PlayerStageClearLogManager.OnStageClearLogUpdated += unlockAreas;
	}

	public void syncData(object level)
	{
		List<object> areas = level.getObject("level_areas") as List<object>;
		if (areas == null) return;
		levelAreaInfos = areas.Select(a => new OS_LevelAreaInfo
		{
			Area_id = a.getString("area_id"),
			Area_name = a.getString("area_name"),
			levels = ((List<object>)a.getObject("levels")).Select(l => new OS_LevelInfo { Level_id = l.getString("level_id"), Level_name = l.getString("level_name"), Area_id = a.getString("area_id") }).ToList(),
		}).ToList();
		activeLevelInfo = levelAreaInfos[0].levels[0];
		unlockAreas();
	}

	void unlockAreas()
	{
		for (int i = 0; i < levelAreaInfos.Count; i++)
			levelAreaInfos[i].unlocked = i == 0 || OS_PlayerStageClearLogManager.instance.logs.Any(l => l.area_id == levelAreaInfos[i - 1].Area_id && l.best_score > 0);
	}

	public string getAreaName(int index)
	{
		return levelAreaInfos[index].Area_name;
	}

	public OS_LevelInfo getLevelInfo(string level_id)
	{
		return levelAreaInfos.SelectMany(a => a.levels).FirstOrDefault(l => l.Level_id == level_id);
	}

	/// <summary>
	/// A VS round is fought on a stage drawn from the open areas.
	/// </summary>
	public void pickRandomVSStage()
	{
		List<OS_LevelInfo> open = levelAreaInfos.Where(a => a.unlocked).SelectMany(a => a.levels).ToList();
		activeLevelInfo = open[UnityEngine.Random.Range(0, open.Count)];
	}
}
