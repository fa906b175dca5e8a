using System.Collections;

/// <summary>
/// The ranking in a popup: its ranking panel fills when the popup shows.
/// </summary>
public class RankingPopupPanelController : UIMCSMessageBox
{
	public RankingPanelController rankingPanel;

	public new IEnumerator show()
	{
		StartCoroutine(rankingPanel.showRanking());
		yield return StartCoroutine(base.show());
	}
}
