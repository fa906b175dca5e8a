/*
 * Drives the title scene against a local GameServer.Server using GameRun and Host.Parse presses,
 * then checks client state and the server's players table. SignInTests covers saved and new
 * guests, player data kept in a server folder across two server lifetimes, notices, the no-server
 * error box and the order of level sources. SignInChoiceTests covers Google sign-in, the EULA and
 * guest-to-Google migration.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class SignInTests
{
	/// <summary>
	/// Before the manager instance exists, the &amp;&amp; stops at the null check, so GameRun.Until
	/// can poll this from the first frame.
	/// </summary>
	static bool levelSetup() { return RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup; }

	/// <summary>A saved guest signs in by itself; returns the level version that got set up.</summary>
	static string signInSavedGuest(GameServer.Server server, System.Action saved = null)
	{
		// The guest is saved first and the caller's setup runs after it; a null saved is skipped
		// by ?.Invoke.
		GameRun.Start(GameRun.Title, () => { GameRun.SavedGuest("guest-0042"); saved?.Invoke(); });
		GameRun.Until(levelSetup);
		return GameProgressManager.GetInstance().levelVer;
	}

	[Fact]
	public void SavedGuestSignsInAndGetsTheServersLevelAndTickets()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Assert.Equal("2", signInSavedGuest(server));
			Assert.Equal(5, GameProgressManager.GetInstance().TicketCount);
			Assert.True(server.players.ContainsKey("guest-0042"));
		}
	}

	[Fact]
	public void TheServerKeepsItsPlayersAcrossStartsAndPaysADaysPresentOnce()
	{
		// A fresh Guid per run keeps players from earlier runs out of this folder.
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
		using (GameRun.Server(folder)) signInSavedGuest(null);
		// A second server on the same folder must still know guest-0042. Its inbox must list the
		// welcome gift and exactly one daily present, in that order, because the arrays are
		// compared element by element.
		using (GameServer.Server server = GameRun.Server(folder))
		{
			GameRun.Restart(GameRun.Title);
			GameRun.Until(levelSetup);
			Assert.Equal(new[] { "Welcome gift", "Daily present: 100 coins" }, OS_InboxData.instance.lists.ConvertAll(m => m.title));
		}
	}

	[Fact]
	public void ANoticeOfTheListOpensInTheWebView()
	{
		using (GameRun.Server())
		{
			GameRun.Start(GameRun.Title);
			Host.Parse("--press", "openNoticeListPopup");
			Host.Parse("--press", "notice 1");
			GameRun.Until(() => Object.FindObjectOfType<NoticePanelController>() != null);
			Assert.Equal("Welcome to the ball run", Object.FindObjectOfType<NoticePanelController>().lblTitle.text);
		}
	}

	[Fact]
	public void NewPlayerSignsInAsGuestAfterTwoConfirmations()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			GameRun.Start(GameRun.Title);
			Host.Parse("--press", "onClickGuestPlay");
			// Guest play asks for two confirmations; the first guest a fresh server makes is then
			// guest-0001.
			Host.Parse("--press", "onClickBtnPositive");
			Host.Parse("--press", "onClickBtnPositive");
			GameRun.Until(() => Application.loadedLevelName == "home");
			Assert.True(OS_LoginManager.instance.IsGuestLogin);
			Assert.Equal("guest-0001", OS_LoginManager.instance.savedLoginSession.uid);
			Assert.True(server.players.ContainsKey("guest-0001"));
		}
	}

	[Fact]
	public void WithoutServerTheTitleShowsTheServerErrorBox()
	{
		// No server is opened here; the title is compared with TextManager's localized text rather
		// than a literal.
		GameRun.Start(GameRun.Title);
		GameRun.Until(() => GameRun.Box() != null);
		Assert.Equal(TextManager.GetText("CANT_CONNECT_TO_SERVER_TITLE"), GameRun.Box().lblTitle.text);
		// The notice list opens empty.
		Host.Parse("--press", "openNoticeListPopup");
		GameRun.Until(() => Object.FindObjectOfType<NoticeListPopupPanelController>() != null);
		EngineHost.Run(2f);
		Assert.True(Object.FindObjectOfType<NoticeListPopupPanelController>().pnlNoRankingInfo.gameObject.activeSelf);
	}

	/// <summary>The level comes from the cache, then the server, then the last good one, then the built-in one.</summary>
	[Fact]
	public void LevelSourcesAreTriedInOrderAndAForgedLevelIsRefused()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			string good = server.levelText;
			// Both go through signedLevel with only ver changed, e.g. "ver":"2" to "ver":"lkg", so
			// they stay acceptable yet can be told apart by version.
			string lkg = server.signedLevel(good.Replace("\"ver\":\"2\"", "\"ver\":\"lkg\""));
			string cached = server.signedLevel(good.Replace("\"ver\":\"2\"", "\"ver\":\"cached\""));
			// A cache entry stored under the server's version 2 wins over the server's own text.
			Assert.Equal("cached", signInSavedGuest(server, () => SecuredPlayerPrefs.SetString("K_DF_REMOTE_LEVEL_CACHE_2", cached)));

			// This text is edited but not passed through signedLevel, so the client must refuse it
			// and fall back.
			server.levelText = good.Replace("\"ver\":\"2\"", "\"ver\":\"forged\"");
			Assert.Equal("lkg", signInSavedGuest(server, () =>
			{
				// The version key names the slot: "7" points at K_DF_REMOTE_LEVEL_CACHE_7.
				SecuredPlayerPrefs.SetString("DF_REMOTE_LEVEL_CACHE_VER", "7");
				SecuredPlayerPrefs.SetString("K_DF_REMOTE_LEVEL_CACHE_7", lkg);
			}));
			// The last good level is not kept as the server's version, which is asked for again next time.
			Assert.Equal("", SecuredPlayerPrefs.GetString("K_DF_REMOTE_LEVEL_CACHE_forged", ""));
			// With no prefs written by the callback and the server still sending the forged text,
			// the third start must end on version "1".
			Assert.Equal("1", signInSavedGuest(server));
		}
	}
}

public class SignInChoiceTests
{
	/// <summary>
	/// Sets the uid to "g-" plus the lower-cased name, so "Alice" becomes g-alice, then presses
	/// native login.
	/// </summary>
	static void googleSignIn(string name)
	{
		GooglePlayConnection.localPlayer = new GooglePlayerTemplate("g-" + name.ToLowerInvariant(), name);
		Host.Parse("--press", "onClickNativeLoginPlay");
	}

	[Fact]
	public void RefusingTheEulaKeepsThePlayerOnTheTitle()
	{
		using (GameRun.Server())
		{
			GameRun.Start(GameRun.Title);
			googleSignIn("Alice");
			GameRun.Until(() => Object.FindObjectOfType<EULAPanelControllerSCR>() != null);
			// Both pages load from the addresses in the server's eula data.
			GameRun.Until(() => System.Array.TrueForAll(Object.FindObjectOfType<EULAPanelControllerSCR>().GetComponentsInChildren<UITexture>(), t => t.mainTexture != null));
			Host.Parse("--back", "");
			GameRun.Until(() => Object.FindObjectOfType<EULAPanelControllerSCR>() == null);
			EngineHost.Run(2f);
			Assert.Equal("title", Application.loadedLevelName);
			Assert.False(EULAstatManager.isEulaAgreed());

			// The next start signs the saved Google player in again and asks again; agreeing goes on.
			GameRun.Restart(GameRun.Title);
			Host.Parse("--press", "agree terms");
			Host.Parse("--press", "agree privacy");
			GameRun.Until(() => Application.loadedLevelName == "home");
			Assert.True(EULAstatManager.isEulaAgreed());
			// The Google Play player's home fills its contents.
			GameRun.Until(() => System.Array.Exists(Object.FindObjectsOfType<RankingPositionChangeCellControl>(), c => c.name.text == "Alice"));
		}
	}

	/// <summary>A guest moving to a Google account that already has progress picks which to keep.</summary>
	[Fact]
	public void MigrationToAnExistingAccountAsksWhichProgressToKeep()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			// g-alice starts with 10 coins and the guest with 777. Afterwards g-alice holds 777
			// and the guest record is gone, so the negative button keeps the guest's progress.
			server.players["g-alice"] = new GameServer.Player { uid = "g-alice", nickname = "Alice", coins = 10 };
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", nickname = "Guest000001", coins = 777, isGuest = true };
			GameRun.Start(GameRun.Title, () =>
			{
				GameRun.SavedGuest("guest-0042");
				SecuredPlayerPrefs.SetInt("OS_GUEST_PROFILE_IN_MIGRATION", (int)OS_LoginManager.LOGIN_TYPE.googleplus);
				SecuredPlayerPrefs.SetString("OS_GUEST_UID_PROFILE_IN_MIGRATION", "guest-0042");
			});
			googleSignIn("Alice");
			GameRun.Until(() => GameRun.Box() != null && GameRun.Box().lblTitle.text.Contains("Alice"));
			Host.Parse("--press", "onClickBtnNegative");
			GameRun.Until(() => !OS_LoginManager.instance.IsMigrationInProgress);
			Assert.Equal(777, server.players["g-alice"].coins);
			Assert.False(server.players.ContainsKey("guest-0042"));
		}
	}
}
