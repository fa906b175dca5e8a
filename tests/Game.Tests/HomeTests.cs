/*
 * Checks the home screen against players seeded on the server before Round.Home signs in: the
 * ranking and reputation, links and logout back to home, social sign-in and its failure events,
 * the like reward, friend help and the ticket gift switch. The last two tests need no server: the
 * rank estimate and the friend page parser.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	static string[] rankingNames()
	{
		// Each ranking cell read as "position name score".
		return Object.FindObjectsOfType<RankingPositionChangeCellControl>().Select(c => c.position.text + " " + c.name.text + " " + c.score.text).ToArray();
	}

	[Fact]
	public void TheHomeRanksThePlayersByScoreWithThePlayersOwnRow()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["g-alice"] = new GameServer.Player { uid = "g-alice", nickname = "Alice", bestScore = 30 };
			server.players["g-bob"] = new GameServer.Player { uid = "g-bob", nickname = "Bob", bestScore = 50, thumbUrl = "http://127.0.0.1:18080/img/g-bob.png" };
			// Scores 50, 40 and 30 put the guest second.
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", bestScore = 40, isGuest = true, reputation = 150 };
			Round.Home();
			Assert.True(Object.FindObjectOfType<BRANELORHomeController>().pnlContents.gameObject.activeInHierarchy);
			GameRun.Until(() => rankingNames().Length == 3);
			Assert.Equal(new[] { "1 Bob 50", "2 Me 40", "3 Alice 30" }, rankingNames());
			Assert.Equal("2", Object.FindObjectOfType<RankingPanelController>().lbl_myPosition.text);
			Assert.Equal("2", Object.FindObjectOfType<RankingPanelController>().lbl_level.text);
			Assert.True(Object.FindObjectOfType<RankingPanelController>().pnlYourInfo.gameObject.activeSelf);
			var reputation = Object.FindObjectOfType<ReputationLevelControl>();
			// A reputation of 150 shows level 2 at 150 of 300.
			Assert.Equal(("2", "150/300"), (reputation.lblRepuatationLevel.text, reputation.lblRepucationProgressVal.text));
			// Bob's picture loads from the address he signed in with.
			GameRun.Until(() => Object.FindObjectsOfType<RankingPositionChangeCellControl>()[0].photoLoader.texture.mainTexture != null);
		}
	}

	[Fact]
	public void LinksOpenAndALogoutResetsTheGameBackToHome()
	{
		using (GameRun.Server())
		{
			Round.Home();
			Host.Parse("--press", "onCommunity");
			Host.Parse("--press", "onEventBBS");
			// The event page opens in the game's own view panel; the community page goes out as an
			// opened address.
			GameRun.Until(() => Object.FindObjectOfType<CyronexPlatformViewPanelController>() != null);
			Assert.Equal("http://127.0.0.1:18080/web/event", Object.FindObjectOfType<CyronexPlatformViewPanelController>().url);
			Assert.Equal(new[] { "http://127.0.0.1:18080/web/community" }, Application.openedURLs);
			Host.Parse("--press", "onClickBtnNegative");
			Host.Parse("--press", "kakaoLogout");
			GameRun.Until(() => Application.loadedLevelName == "splash");
			// The reset rebuilds the title's managers once, and the scene change that led there finishes.
			GameRun.Until(() => Application.loadedLevelName == "home");
			Host.Parse("--press", "onCommunity");
			GameRun.Until(() => Application.openedURLs.Count == 2);
			// Only one loader remains after the reset.
			Assert.Single(Object.FindObjectsOfType<RemoteLevelLoadManager>());
		}
	}

	[Fact]
	public void SocialSignInLoadsTheLocalUserAndTheAppFriends()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["g-bob"] = new GameServer.Player { uid = "g-bob", nickname = "Bob", bestScore = 50 };
			// The social user and one friend are set before Home so sign-in finds them.
			SPFacebook.localUser = new SPFacebook.FacebookLocalUser { id = "fb-7", name = "Carol" };
			SPFacebook.localUser.friends.Add(new SPFacebook.FacebookLocalUser { id = "fb-8", name = "Dave" });
			Round.Home();
			Host.Parse("--press", "login");
			// Both the login type and the two board rows are awaited, as the board fills in after
			// sign-in.
			GameRun.Until(() => OS_LoginManager.instance.activeSession.loginType == OS_LoginManager.LOGIN_TYPE.facebook && BRANELORLeaderboard.instance.rankings.Count == 2);
			Assert.Equal("Carol", OS_Player.instance.name);
			Assert.Equal("g-bob", BRANELORLeaderboard.instance.getUser(0).id);
			Assert.True(BRANELORLeaderboard.instance.isAppFriend("fb-8"));
			SPFacebook.localUser = null;
		}
	}

	[Fact]
	public void FacebookFailuresAreReportedAndARefreshForgetsTheInvitationCandidates()
	{
		using (GameRun.Server())
		{
			Round.Home();
			BRANELORFacebookManager fb = BRANELORFacebookManager.instance;
			var failed = new System.Collections.Generic.List<string>();
			// The two handlers record the order in which the failures are reported.
			System.Action profile = () => failed.Add("profile"), friends = () => failed.Add("friends");
			BRANELORFacebookManager.OnLoadLocalUserFailed += profile;
			BRANELORFacebookManager.OnLoadFriendsFailed += friends;
			try
			{
				// Nobody is signed in to Facebook, so the profile request fails.
				fb.localUser();
				// The friends failure is sent to the manager directly, as its callback would be.
				fb.SendMessage("onGetFriendsFailed", "");
				Assert.Equal(new[] { "profile", "friends" }, failed);
			}
			finally
			{
				BRANELORFacebookManager.OnLoadLocalUserFailed -= profile;
				BRANELORFacebookManager.OnLoadFriendsFailed -= friends;
			}
			// A received friend stays the invitation candidate until the friend list is fetched
			// again.
			fb.SendMessage("onReceiveFriend", "{\"user_id\":\"k-1\",\"nickname\":\"Kim\",\"supported_device\":true}");
			Assert.Equal("Kim", fb.KKUserInvitationCanditate()["nickname"]);
			fb.getFriends(() => { });
			Assert.Null(fb.KKUserInvitationCanditate());
		}
	}

	[Fact]
	public void TheLikeRewardIsClaimedOnce()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			SPFacebook.localUser = new SPFacebook.FacebookLocalUser { id = "fb-7", name = "Carol" };
			SPFacebook.localUser.likes.Add(Scenes.facebookPageId);
			Round.Enter();
			SPFacebook.instance.SendMessage("Login", new string[0]);
			Round.UntilPlaying();
			GameRun.Until(() => server.players["guest-0042"].mailbox.Count == 4);
			// Indices 2 and 3 are the like rewards, after the two mails already there.
			Assert.Equal(new[] { "fb_like", "fb_like" }, server.players["guest-0042"].mailbox.Skip(2).Select(m => m["title"].GetValue<string>()));
			Lanlara.ToyEngine toy = Round.Toy;
			// Clearing a round and running six seconds must add no more mail.
			toy.doGameClear();
			EngineHost.Run(6f);
			Assert.Equal(4, server.players["guest-0042"].mailbox.Count);
			SPFacebook.localUser = null;
		}
	}

	[Fact]
	public void FriendHelpListsTheFriendsWithTheHelpTheyGave()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["g-bob"] = new GameServer.Player { uid = "g-bob", nickname = "Bob", rounds = 3 };
			Round.Home();
			GameRun.Until(() => Object.FindObjectsOfType<Cell_FriendHelp>().Any(c => c.lblName.text == "Bob" && c.lblHelp.text == "Bob sent you a helping hand"));
			// The player is no friend of their own.
			Assert.Single(Object.FindObjectsOfType<Cell_FriendHelp>());
		}
	}

	[Fact]
	public void TheTicketGiftToggleHidesWhenTheServerTurnsGiftsOff()
	{
		using (GameRun.Server())
		{
			Round.Home();
			Assert.True(Object.FindObjectOfType<TicketSendBtnEnableControl>().cb.gameObject.activeSelf);
			GameProgressManager.GetInstance().enable_ticket_present["android"] = "0";
			// The check is made on a new copy, stepped one frame, so it reads the changed setting.
			var copy = Object.Instantiate(Object.FindObjectOfType<TicketSendBtnEnableControl>().gameObject);
			EngineHost.Step();
			Assert.False(copy.GetComponent<TicketSendBtnEnableControl>().cb.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheRankEstimateCountsTiesAsTheHigherPlace()
	{
		GameRun.Start();
		var board = new GameObject("board").AddComponent<BRANELORLeaderboard>();
		board.AddEntry(new BRANELORSocialUser("a", 1, "A", "", 900, 900, 900, 0, "c01", 0, 0, -1, 0, 0, 0, 0, 0, true));
		board.AddEntry(new BRANELORSocialUser("b", 2, "B", "", 500, 500, 500, 0, "c01", 0, 0, -1, 0, 0, 0, 0, 0, true));
		// Entries at 900 and 500: 1000 beats both (1), 500 ties the second and takes its place 2
		// rather than 3, and 100 falls below both (3).
		Assert.Equal(1, board.getEstimationRankingPosition(1000));
		Assert.Equal(2, board.getEstimationRankingPosition(500));
		Assert.Equal(3, board.getEstimationRankingPosition(100));
	}

	[Fact]
	public void FriendPagesFollowTheNextLink()
	{
		// Parsed without engine or server; the next link is kept as given and the missing previous
		// link reports false.
		var page = Prime31.Json.decodeObject<FacebookFriendsResult>(Prime31.Json.decode("{\"data\":[{\"name\":\"A\",\"id\":\"1\"}],\"paging\":{\"next\":\"http://127.0.0.1:18080/page2\"}}"));
		Assert.True(page.paging.has("next"));
		Assert.Equal("http://127.0.0.1:18080/page2", page.paging["next"]);
		Assert.False(page.paging.has("previous"));
		Assert.Equal("A", page.data[0].name);
	}
}
