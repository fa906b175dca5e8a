using System;
using System.Collections.Generic;
using System.Linq;
using DorroRix;
using Lanlara.Util;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Banner, video reward, placement and recording-share tests, run against the local game server.
/// </summary>
public class AdsTests
{
	/// <summary>
	/// Assumes "guest-0042" exists in server.players, either by default or set by the test. It
	/// waits only until the server has counted a round, not until the result queue is empty.
	/// </summary>
	static void playOutRound(GameServer.Server server)
	{
		Round.UntilPlaying();
		Input.PulseAxis("Horizontal", 1f);
		GameRun.Until(() => server.players["guest-0042"].rounds > 0);
	}

	/// <summary>Runs with what the stand-ins print (ads shown, banner state) collected.</summary>
	internal static List<string> Printed(Action run)
	{
		var printed = new List<string>();
		// The previous output is kept and still called, so captured lines also reach the console.
		Action<string> console = EngineHost.output;
		EngineHost.output = line => { printed.Add(line); console(line); };
		// Restored in finally, so a throwing run does not leave later tests writing into this
		// list.
		try { run(); } finally { EngineHost.output = console; }
		return printed;
	}

	[Fact]
	public void TheBannerShowsDuringTheRoundAndHidesAtItsEnd()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// The shown line is captured from entering until play starts; the hidden line is
			// captured only while the round is played out.
			List<string> playing = Printed(() => { Round.Enter(); Round.UntilPlaying(); });
			Assert.Contains("[banner shown] admob-banner", playing);
			Assert.Contains("[banner hidden] admob-banner", Printed(() => playOutRound(server)));
		}
	}

	[Fact]
	public void WithNoTicketsTheVideoOffersATicketThatReachesTheMailbox()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// The round spends this one ticket, so the offer after it is a ticket.
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true, tickets = 1 };
			Round.Enter();
			playOutRound(server);
			var video = Object.FindObjectOfType<UIMCS_VideoRewardPanel>();
			GameRun.Until(() => video.activeRewardInfo != null && video.activeRewardInfo.reward_type == VedioRewardInfo.REWARD_TYPE.tickets);
			Assert.Equal("icon_ticket", video.GetComponentInChildren<UISprite>().spriteName);
			Host.Parse("--press", "openVideoAds");
			Host.Parse("--press", "onClickBtnPositive");
			GameRun.Until(() => server.players["guest-0042"].mailbox.Any(m => m["title"].GetValue<string>() == "video_reward"));
			System.Text.Json.Nodes.JsonObject mail = server.players["guest-0042"].mailbox.Last();
			// Type and value are joined with a space, e.g. "tickets 1".
			Assert.Equal("tickets 1", mail["reward_type"].GetValue<string>() + " " + mail["reward_value"].GetValue<string>());
		}
	}

	[Fact]
	public void TheOfferTurnsToCoinsWithTicketsAndItsButtonComesBackAfterHiding()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Enter();
			playOutRound(server);
			var video = Object.FindObjectOfType<UIMCS_VideoRewardPanel>();
			GameRun.Until(() => video.activeRewardInfo != null);
			// With the default tickets, some are left after the round, so the offer is 30 coins.
			Assert.Equal(VedioRewardInfo.REWARD_TYPE.coins, video.activeRewardInfo.reward_type);
			Assert.Equal("30", video.GetComponentInChildren<UIMCSVideoRewardButton>().lblRewardCount.text);
			// The list is kept so it can be put back. With an empty list, refresh must remove the
			// button; with the list restored, it must bring it back.
			List<VedioRewardInfo> infos = video.infos;
			video.infos = new List<VedioRewardInfo>();
			video.refresh();
			Assert.Null(video.GetComponentInChildren<UIMCSVideoRewardButton>());
			video.infos = infos;
			video.refresh();
			Assert.NotNull(video.GetComponentInChildren<UIMCSVideoRewardButton>());
		}
	}

	[Fact]
	public void APlacementIsPickedByWeightAmongTheReadyOnesAndAWeightlessOneOnlyAlone()
	{
		using (GameRun.Server())
		{
			Round.Home();
			List<string> shown = Printed(() =>
			{
				// Ten shows, one frame apart. All ten must go to the admob placement while it is
				// ready, never to adcolony.
				for (int i = 0; i < 10; i++) { BRANELORAdsPlacementManager.instance.show("startup", false); EngineHost.Step(); }
			});
			Assert.Equal(10, shown.Count(l => l == "[interstitial] admob-startup"));
			Assert.DoesNotContain(shown, l => l.Contains("adcolony"));
			// Deactivating it leaves the adcolony placement as the only ready one, so that one is
			// shown.
			GameObject.Find("admob startup").SetActive(false);
			Assert.Contains("[video ad] adcolony adcolony-startup", Printed(() => BRANELORAdsPlacementManager.instance.show("startup", false)));
		}
	}

	/// <summary>
	/// The "type value" lines of the player's video_reward mails, in mailbox order.
	/// </summary>
	static string[] VideoRewards(GameServer.Server server)
	{
		return server.players["guest-0042"].mailbox.Where(m => m["title"].GetValue<string>() == "video_reward")
			.Select(m => m["reward_type"].GetValue<string>() + " " + m["reward_value"].GetValue<string>()).ToArray();
	}

	[Fact]
	public void EachWatchedVideoPaysOnlyItsOwnReward()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Me", isGuest = true, tickets = 2 };
			Round.Enter();
			playOutRound(server);
			Host.Parse("--press", "openVideoAds");
			Host.Parse("--press", "onClickBtnPositive");
			// A second confirm on the same video must not pay a second time.
			Host.Parse("--press", "onClickBtnPositive");
			Host.Parse("--press", "onClickRetry");
			// Phase 2 is the retried round playing.
			GameRun.Until(() => VideoRewards(server).Length == 1 && Round.Ball != null && Round.Ball.Phase == 2);
			Input.PulseAxis("Horizontal", 1f);
			GameRun.Until(() => server.players["guest-0042"].rounds == 2 && Object.FindObjectOfType<UIMCS_VideoRewardPanel>() != null);
			Host.Parse("--press", "openVideoAds");
			GameRun.Until(() => VideoRewards(server).Length == 2);
			// Extra time lets any late duplicate payment arrive before the exact comparison.
			EngineHost.Run(2f);
			Assert.Equal(new[] { "coins 30", "tickets 1" }, VideoRewards(server));
		}
	}

	[Fact]
	public void ASharedRecordingClaimsItsCoinsOnceADay()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// Recording is switched on in the pause menu before the round starts.
			Round.Enter(seen: false);
			// These three presses switch recording on. The two onBtnClicked presses and the
			// confirm go through the intro that seen: false brings up, as in the round tests.
			Host.Parse("--press", "onClickGamePauseMenu");
			Host.Parse("--press", "auto record");
			Host.Parse("--press", "onClickContinue");
			Host.Parse("--press", "onBtnClicked");
			Host.Parse("--press", "onBtnClicked");
			Host.Parse("--press", "onClickBtnPositive");
			playOutRound(server);
			Assert.True(OS_PlayerSetup.instance.AutoRecord);
			var share = Object.FindObjectOfType<BRANELORRecordingShareButton>();
			GameRun.Until(() => share.shareButton.gameObject.activeSelf);
			Assert.True(share.pnlReardInfoPanel.gameObject.activeSelf);
			Host.Parse("--press", "onClickRecordingShare");
			GameRun.Until(() => !share.pnlReardInfoPanel.gameObject.activeSelf);
			// Exactly one recordingshare mail after the first share.
			Assert.Equal(new[] { "recordingshare" }, server.players["guest-0042"].mailbox.Select(m => m["title"].GetValue<string>()).Where(t => t == "recordingshare"));
			Host.Parse("--press", "onClickRecordingShare");
			// A second share on the same day gets three seconds to arrive, yet must add no mail.
			EngineHost.Run(3f);
			Assert.Single(server.players["guest-0042"].mailbox, m => m["title"].GetValue<string>() == "recordingshare");
		}
	}
}
