// The host's home scene: the home controller, the leaderboard manager with the ranking and friend
// help panels, the links, logout and the move to a native sign-in, as the scene file wires them.
using UnityEngine;

public static partial class Scenes
{
	static GameObject FriendHelpCell()
	{
		// The select button on each cell sends "onClickSelect" to the cell's own object.
		return EngineHost.Prefab(() =>
		{
			var cell = Node("friend cell", null, typeof(Cell_FriendHelp)).GetComponent<Cell_FriendHelp>();
			cell.lblName = Label("name", cell.transform);
			cell.lblHelp = Label("help", cell.transform);
			Button("btn select", cell.transform, cell.gameObject, "onClickSelect", "Select");
			return cell.gameObject;
		});
	}

	static RankingPanelController Ranking(Transform parent)
	{
		// The ranking and its scroll list reference each other: list.rankingPanel and
		// ranking.scrollPanel are both set below.
		var ranking = Node("ranking", parent, typeof(UIPanel), typeof(PanelAnimationController), typeof(RankingPanelController)).GetComponent<RankingPanelController>();
		var list = Node("list", ranking.transform, typeof(UIPanel), typeof(UIMCSScrollPanelRanking)).GetComponent<UIMCSScrollPanelRanking>();
		list.grid = Node("grid", list.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		// With maxPerLine 1, the grid lays its cells out one per line.
		list.grid.maxPerLine = 1;
		// Ranking cells come from the "UI/cell ranking" resource, while friend help cells come
		// from the built prefab. Resources.Load returns null if the resource is missing.
		list.cellPrefab = (GameObject)Resources.Load("UI/cell ranking");
		list.rankingPanel = ranking;
		ranking.scrollPanel = list;
		ranking.pnlYourInfo = Panel("your info", ranking.transform);
		ranking.lbl_myPosition = Label("my position", ranking.pnlYourInfo.transform);
		ranking.lbl_score = Label("my score", ranking.pnlYourInfo.transform);
		ranking.lbl_highscore = Label("my best", ranking.pnlYourInfo.transform);
		ranking.lbl_level = Label("my level", ranking.pnlYourInfo.transform);
		// The Play button sends "onClickGameReady" to the ranking's object.
		Button("btn play", ranking.transform, ranking.gameObject, "onClickGameReady", "Play");
		return ranking;
	}

	static void Home()
	{
		GameObject root = Node("home", null);
		var home = root.AddComponent<BRANELORHomeController>();
		home.pnlContents = Panel("contents", root.transform);
		home.pnlLoading = Panel("loading", root.transform, false);
		home.pnlLoadingWaitPurchasing = Panel("waiting for the store", root.transform, false);
		// These buttons target the root, which carries BRANELORHomeController, and each names a
		// handler on it.
		Button("btn logout", home.pnlContents.transform, root, "kakaoLogout", "Logout");
		Button("btn community", home.pnlContents.transform, root, "onCommunity", "Community");
		Button("btn cs", home.pnlContents.transform, root, "onCS", "Customer service");
		Button("btn event", home.pnlContents.transform, root, "onEventBBS", "Events");
		// BRANELORFacebookManager.instance must already exist when Home runs. If it were null,
		// reading its gameObject would throw.
		Button("btn facebook", home.pnlContents.transform, BRANELORFacebookManager.instance.gameObject, "login", "Sign in with Facebook");
		GameObject migrate = Node("migration", home.pnlContents.transform, typeof(MigrationWindow));
		// The Google Play button targets the migration window's own object.
		Button("btn google play", migrate.transform, migrate, "migrateToNativeGameService", "Sign in with Google Play");

		var board = Node("KakaoLBManager", home.pnlContents.transform, typeof(KakaoLBManager)).GetComponent<KakaoLBManager>();
		RankingPanelController ranking = Ranking(board.transform);
		// The ranking's PanelAnimationController is the board's only contents panel.
		board.contentsPanels = new[] { ranking.GetComponent<PanelAnimationController>() };

		var help = Node("friend help", board.transform, typeof(UIPanel), typeof(FriendHelpPanelController)).GetComponent<FriendHelpPanelController>();
		help.lblTitle = Label("title", help.transform, "Friend help");
		help.pnlNoRecord = Panel("no friends", help.transform, false);
		var helpList = Node("list", help.transform, typeof(UIPanel), typeof(UIMCSScrollPanelFriendHelp)).GetComponent<UIMCSScrollPanelFriendHelp>();
		helpList.grid = Node("grid", helpList.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		helpList.cellPrefab = FriendHelpCell();
		help.scrollPanel = helpList;
		// help.grid is the same grid the friend help list lays its cells in.
		help.grid = helpList.grid;
		Button("btn invite", help.transform, help.gameObject, "onMenuStripInvite", "Invite");

		// The invite panel starts inactive. It serves as both invitePanel and pvpRankingPanel, so
		// either reference opens the same object.
		var invite = Node("invite", board.transform, typeof(UIPanel), typeof(PanelAnimationController)).GetComponent<PanelAnimationController>();
		invite.gameObject.SetActive(false);
		board.invitePanel = invite;
		Button("btn back", invite.transform, invite.gameObject, "onNavBackPanel", "Back");
		board.pvpRankingPanel = invite;

		Shop(home.pnlContents.transform);
		Team(home.pnlContents.transform);
		// HomeHelpers reads ranking's pnlYourInfo, so it must run after Ranking.
		HomeHelpers(home.pnlContents.transform, ranking);

		GameObject tickets = Node("ticket gift", home.pnlContents.transform, typeof(TicketSendBtnEnableControl));
		// The gift toggle and the character node are both children of the ticket gift node that
		// the control sits on.
		tickets.GetComponent<TicketSendBtnEnableControl>().cb = Node("gift toggle", tickets.transform, typeof(UICheckbox)).GetComponent<UICheckbox>();
		tickets.GetComponent<TicketSendBtnEnableControl>().planeChar = Node("character", tickets.transform);
	}
}
