using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The ranking list: the leaderboard's users in score order, one cell each; the player's own row
/// fills the panel's "your info".
/// </summary>
public class UIMCSScrollPanelRanking : UIDraggablePanel
{
	public UIGrid grid;
	public GameObject cellPrefab;
	public RankingPanelController rankingPanel;

	public IEnumerator coFillGrids(UI_RankingCategoryTab.RANKING_CATEGORY category)
	{
		foreach (Transform child in grid.transform) Destroy(child.gameObject);
		BRANELORLeaderboard board = BRANELORLeaderboard.instance;
		var users = board.rankings.Select(id => board.getUser(id))
			.Where(u => category == UI_RankingCategoryTab.RANKING_CATEGORY.all || board.isAppFriend(u.id) || OS_Player.instance.uid == u.id)
			.OrderByDescending(u => u.score).ToList();
		for (int i = 0; i < users.Count; i++)
		{
			BRANELORSocialUser u = users[i];
			GameObject cell = NGUITools.AddChild(grid.gameObject, cellPrefab);
			cell.GetComponent<RankingPositionChangeCellControl>().setInfo(i + 1, u.nickname, u.score, u.ranking, u.id, u.thumb);
			if (u.id == OS_Player.instance.uid && rankingPanel != null) rankingPanel.displayMyInfo(i + 1, u);
			yield return null;
		}
		grid.Reposition();
	}
}
