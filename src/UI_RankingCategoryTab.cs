/*
 * Marks a ranking tab with the category, all or friends, that it shows.
 */
using UnityEngine;

public class UI_RankingCategoryTab : MonoBehaviour {

	public enum RANKING_CATEGORY
	{
		all,
		friends,
	}
	public RANKING_CATEGORY category;
}
