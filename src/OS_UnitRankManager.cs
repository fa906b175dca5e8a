using UnityEngine;

/// <summary>
/// The rank icon of a commander or unit: one rank per five levels.
/// </summary>
public class OS_UnitRankManager
{
	static OS_UnitRankManager _instance;
	public static OS_UnitRankManager instance { get { return _instance ?? (_instance = new OS_UnitRankManager()); } }

	public string getRankIcon(string id, int level)
	{
		return "rank_" + (level / 5 + 1).ToString("00");
	}

	public void setRankIcon(UISprite sprite, string icon)
	{
		sprite.spriteName = icon;
	}
}
