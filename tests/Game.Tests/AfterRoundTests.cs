using System.Linq;
using DorroRix;
using Lanlara;
using UnityEngine;
using Xunit;

public class AfterRoundTests
{
	/// <summary>Plays until the round's result has come back from the server.</summary>
	static void playOutRound(GameServer.Server server)
	{
		// Steering waits until the ball is in its play phase, 2.
		Round.UntilPlaying();
		Input.PulseAxis("Horizontal", 1f);
		// Both halves are needed: the server's round count shows the result arrived, and the
		// reporter's empty queue shows the client has finished sending it.
		GameRun.Until(() => server.players["guest-0042"].rounds > 0 && GameResultReporter.instance.gameResultInfos.Count == 0);
	}

	[Fact]
	public void TheResultReachesTheServerAndItsBestShowsOnTheRetriedRound()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Enter();
			// Without gems only turns and jumps score, so the score checked above zero comes from
			// the steering alone.
			Round.NoGems();
			playOutRound(server);
			int score = Round.Toy.score;
			Assert.True(score > 0);
			Assert.Equal(score, server.players["guest-0042"].bestScore);
			// The load count is taken before the retry so the wait ends after exactly one scene
			// reload.
			int loads = EngineHost.loadCount;
			Host.Parse("--press", "onClickRetry");
			GameRun.Until(() => EngineHost.loadCount == loads + 1);
			// Two frames let the reloaded scene fill in its best-score label before it is read.
			EngineHost.Step(2);
			Assert.Equal("BEST " + score, GameObject.Find("best score").GetComponent<TextMesh>().text);
			// The first round and the retry each spend a ticket, one fewer than the 4 a single
			// round leaves in RoundTests.
			Assert.Equal(3, GameProgressManager.GetInstance().TicketCount);
		}
	}

	[Fact]
	public void TheResultPanelShowsTheRoundTheShareCarriesItsScoreAndHomeLeaves()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Enter();
			playOutRound(server);
			GameRun.Until(() => Object.FindObjectOfType<GameResultPanelController>() != null);
			Assert.Equal("MISSION CLEARED", Object.FindObjectOfType<GameResultPanelController>().lblMissionResultTitle.text);
			// Printed collects the lines logged while the action runs; RunUntil with a condition
			// that never holds just plays frames for the full two seconds.
			System.Collections.Generic.List<string> printed = AdsTests.Printed(() =>
			{
				Host.Parse("--press", "onClickShareSnapshot");
				EngineHost.RunUntil(() => { Host.Frame(); return false; }, 2f);
			});
			Assert.Contains(printed, l => l.StartsWith("[share] Share: I scored " + Round.Toy.score + " in my run! Play it too: http://127.0.0.1:18080/web/install"));
			// The snapshot texture is held here so its release can be checked once the round's
			// scene is gone.
			Texture shot = Object.FindObjectOfType<Lanlara.Util.BRANELORSnapshot>().textureSnapshot.mainTexture;
			Host.Parse("--press", "onClickReward");
			Host.Parse("--press", "onClickBtnPositive");
			Host.Parse("--press", "onClickHome");
			GameRun.Until(() => Application.loadedLevelName == "home");
			// The capture is released with the round's scene.
			EngineHost.Step();
			// Unity's == reports a destroyed object as null, so this checks the texture was
			// destroyed, not that a reference was cleared.
			Assert.True(shot == null);
		}
	}

	[Fact]
	public void QuitInThePauseMenuLeavesTheRoundForHome()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Host.Parse("--press", "onClickGamePauseMenu");
			Host.Parse("--press", "onClickQuit");
			Host.Parse("--press", "onClickBtnPositive");
			GameRun.Until(() => Application.loadedLevelName == "home");
			// Pause sets the time scale to 0, so leaving through quit must put it back to 1.
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void RetryWithoutTicketsSaysSo()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// The guest's record is replaced before sign-in so the round starts with no tickets.
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", tickets = 0 };
			Round.Enter();
			int loads = EngineHost.loadCount;
			Object.FindObjectOfType<GameSceneController>().onClickRetry();
			GameRun.Until(() => GameRun.Box() != null);
			Assert.Equal(TextManager.GetText("Insufficient Heart"), GameRun.Box().lblTitle.text);
			// Two more seconds without a new load show the retry was refused, not only delayed.
			EngineHost.Run(2f);
			Assert.Equal(loads, EngineHost.loadCount);
		}
	}

	[Fact]
	public void PauseStopsTimeAndContinueRestoresIt()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Round.UntilPlaying();
			Host.Parse("--press", "onClickGamePauseMenu");
			GameRun.Until(() => Time.timeScale == 0);
			// Taken once time has stopped; a second of frames must leave the ball where it was.
			Vector3 at = Round.Ball.transform.position;
			EngineHost.Run(1f);
			Assert.Equal(at, Round.Ball.transform.position);
			// Music is switched off from inside the pause menu; after continuing, both the saved
			// option and the Music category's volume must show it off.
			Host.Parse("--press", "bgm");
			Host.Parse("--press", "onClickContinue");
			GameRun.Until(() => Time.timeScale == 1);
			Assert.False(UserPrefsManager.getOptionBGM());
			Assert.Equal(0f, AudioController.Instance.AudioCategories.First(c => c.Name == "Music").Volume);
		}
	}

	[Fact]
	public void TheMailboxListsTheMailAndAcceptAllEmptiesIt()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Enter();
			Host.Parse("--press", "onClickMessage");
			GameRun.Until(() => Object.FindObjectOfType<MessagePanelController>() != null && GameObject.Find("item 0") != null);
			Assert.Equal("Welcome gift (100 coins)", GameObject.Find("item 0").GetComponentInChildren<UILabel>().text);
			Host.Parse("--press", "btn accept all");
			GameRun.Until(() => OS_InboxData.instance.lists.Count == 0);
			Assert.Empty(RemoteLevelLoadManager.instance.Mailbox);
			// 100 of the start, the welcome gift's 100 and the first day's present of 100.
			Assert.Equal(300, server.players["guest-0042"].coins);
			Assert.Empty(server.players["guest-0042"].mailbox);
		}
	}

	[Fact]
	public void TheStatsUploadReachesTheStatsServer()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Enter();
			// The coroutine is found by name and given one argument per parameter: 1.5f for each
			// float parameter and a boxed int 7 for every other.
			var types = typeof(StatManager).GetMethod("reportGameResult").GetParameters();
			var args = new object[types.Length];
			for (int i = 0; i < args.Length; i++) args[i] = types[i].ParameterType == typeof(float) ? (object)1.5f : 7;
			var stats = StatManager.GetInstance();
			stats.StartCoroutine((System.Collections.IEnumerator)typeof(StatManager).GetMethod("reportGameResult").Invoke(stats, args));
			// An engine error also ends the wait, so a failure shows its messages instead of
			// timing out.
			GameRun.Until(() => server.stats.Count == 1 || EngineHost.errors.Count > 0);
			Assert.True(EngineHost.errors.Count == 0, string.Join("\n", EngineHost.errors));
			lock (server.stats)
			{
				Assert.Contains("user=guest-0042", server.stats[0]);
				// 7 is the value given to every non-float argument.
				Assert.Contains("score=7", server.stats[0]);
			}
		}
	}

	[Fact]
	public void AResultStaysQueuedWhileTheServerIsDownAndGoesWithTheNextOne()
	{
		// The server is up only while the round is entered, so the next result finds it down; the
		// variable is reused for a second server below.
		GameServer.Server server = GameRun.Server();
		try { Round.Enter(); }
		finally { server.Dispose(); }
		var result = new GameResultInfo("", 10, 1, 1, 30, 0, 0, 0, "1", "1", 0, true, true);
		GameResultReporter.instance.addGameResult(result);
		EngineHost.Run(1f);
		// A second with the server down leaves the result queued, still exactly one entry.
		Assert.Single(GameResultReporter.instance.gameResultInfos);
		// The new server keeps its players in a fresh folder, so the guest's record is put back by
		// hand.
		using (server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042" };
			GameResultReporter.instance.addGameResult(new GameResultInfo("", 20, 1, 1, 30, 0, 0, 0, "1", "1", 0, true, true));
			GameRun.Until(() => GameResultReporter.instance.gameResultInfos.Count == 0);
			// 2 rounds: the result queued while the server was down and the new one.
			Assert.Equal(2, server.players["guest-0042"].rounds);
			// Two results in one frame go once each.
			GameResultReporter.instance.addGameResult(new GameResultInfo("", 30, 1, 1, 30, 0, 0, 0, "1", "1", 0, true, true));
			GameResultReporter.instance.addGameResult(new GameResultInfo("", 40, 1, 1, 30, 0, 0, 0, "1", "1", 0, true, true));
			GameRun.Until(() => GameResultReporter.instance.gameResultInfos.Count == 0);
			EngineHost.Run(1f);
			// 2 earlier plus these two makes 4; the extra second lets any repeated send arrive and
			// be counted.
			Assert.Equal(4, server.players["guest-0042"].rounds);
			Assert.DoesNotContain(EngineHost.errors, e => e.StartsWith("ArgumentOutOfRange"));
		}
	}
}

/// <summary>
/// Review prompt checks: first in a full round with the server, then the rules of
/// shouldConfirmReview on a manager set up by hand.
/// </summary>
public class ReviewTests
{
	[Fact]
	public void TheReviewPromptComesAfterEnoughRoundsAndPlayAndItsRewardIsPaidOnce()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", playTime = 100 };
			// The saved round count of 1 is written on the device before the scene loads.
			Round.Enter(saved: () => PlayerPrefs.SetInt("DF_TOTAL_ROUND_CNT", 1));
			Round.UntilPlaying();
			GameRun.Until(() => Object.FindObjectOfType<UIMCS_ConfirmReviewWindow>() != null);
			Host.Parse("--press", "onClickBtnPositive");
			Host.Parse("--press", "onClickBtnPositive");
			GameRun.Until(() => Application.openedURLs.Count == 1);
			Assert.StartsWith("market://details?id=com.example.ballrun", Application.openedURLs[0]);

			// A minute later the next round's end pays the reward, as mail; after that it is not paid again.
			EngineHost.Run(61f);
			Object.FindObjectOfType<GameSceneController>().onClickRetry();
			// The review mail is the second in the mailbox, after the one already there.
			GameRun.Until(() => server.players["guest-0042"].mailbox.Count == 2, 60f);
			Assert.Equal("review", server.players["guest-0042"].mailbox[1]["title"].GetValue<string>());
			Assert.Equal(OS_ClientVersion.instance.ClientVersion, server.players["guest-0042"].reviewedVersion);
			GameRun.Until(() => !BRANELOR_ConfirmReviewManager.instance.shouldRewardForReview());
		}
	}

	[Fact]
	public void ThePromptWaitsForPlayTimeEveryNthRoundAndANewVersion()
	{
		GameRun.Start();
		var review = new GameObject("review").AddComponent<BRANELOR_ConfirmReviewManager>();
		review.isReviewEnabled = true;
		// Rules traced below: at least 60 seconds of play, a prompt every 3 rounds, no version
		// reviewed yet.
		review.startConfirmReviewAfterPlayTimeInSec = 60;
		review.confirmReviewEveryRound = 3;
		review.user_reviewed_version = "";
		var user = GameProgressManager.GetInstance().User;
		user["lived_versions"] = new System.Collections.ArrayList { "1.0.0" };
		user["total_play_time"] = "100";
		PlayerPrefs.SetInt("DF_TOTAL_ROUND_CNT", 2);
		// With 100 seconds played, a saved count of 2 prompts and 3 does not.
		Assert.True(review.shouldConfirmReview());
		PlayerPrefs.SetInt("DF_TOTAL_ROUND_CNT", 3);
		Assert.False(review.shouldConfirmReview());
		// 5 lies three past 2, the count that prompted, so only the 30 seconds of play, under 60,
		// can block it.
		PlayerPrefs.SetInt("DF_TOTAL_ROUND_CNT", 5);
		user["total_play_time"] = "30";
		Assert.False(review.shouldConfirmReview());
		user["total_play_time"] = "100";
		review.user_reviewed_version = "1.0.0";
		Assert.False(review.shouldConfirmReview());
		// An older reviewed version still blocks it while the lived versions hold only that older
		// one.
		review.user_reviewed_version = "0.9";
		user["lived_versions"] = new System.Collections.ArrayList { "0.9" };
		Assert.False(review.shouldConfirmReview());
		// 1.10 is newer than 1.9.
		Application.version = "1.10";
		try
		{
			user["lived_versions"] = new System.Collections.ArrayList { "1.10" };
			review.user_reviewed_version = "1.9";
			Assert.True(review.shouldConfirmReview());
		}
		finally { Application.version = "1.0.0"; }
	}
}
