/*
 * Checks that sound and shadow options set in the pause menu are saved and survive a restart, that
 * the game clock follows the server's base time with daily values reset on the next day, and that
 * the profile picture cache empties once its day has passed.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SettingsTests
{
	static float MusicVolume()
	{
		return AudioController.Instance.AudioCategories.First(c => c.Name == "Music").Volume;
	}

	static Light RoundLight()
	{
		return Object.FindObjectOfType<GameLight>().GetComponent<Light>();
	}

	[Fact]
	public void MusicAndShadowsSwitchedOffInThePauseMenuStayOffAfterARestart()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Assert.Equal(LightShadows.Hard, RoundLight().shadows);
			Host.Parse("--press", "onClickGamePauseMenu");
			GameRun.Until(() => Time.timeScale == 0);
			Host.Parse("--press", "bgm");
			Host.Parse("--press", "shadow");
			GameRun.Until(() => RoundLight().shadows == LightShadows.None);
			// Restart keeps the device's save folder, so the switched-off options must still hold.
			GameRun.Restart(GameRun.Title);
			GameRun.Until(() => Application.loadedLevelName == "home");
			Assert.Equal(0f, MusicVolume());
			Host.Parse("--press", "onClickGameReady");
			GameRun.Until(() => Application.loadedLevelName == "game_scene");
			EngineHost.Step();
			Assert.Equal(LightShadows.None, RoundLight().shadows);
		}
	}

	[Fact]
	public void ThePauseMenuShowsTheSavedSoundOptionsAndTurnsMusicBackOn()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Host.Parse("--press", "onClickGamePauseMenu");
			GameRun.Until(() => Time.timeScale == 0);
			GamePausePanelController menu = Object.FindObjectOfType<GamePausePanelController>();
			// Both sound checkboxes start on; each bgm press toggles music, to 0 and back to 1.
			Assert.True(menu.chkBGM.value && menu.chkSFX.value);
			Host.Parse("--press", "bgm");
			GameRun.Until(() => MusicVolume() == 0f);
			Host.Parse("--press", "bgm");
			GameRun.Until(() => MusicVolume() == 1f);
			Assert.True(UserPrefsManager.getOptionBGM());
		}
	}

	[Fact]
	public void TheClockFollowsTheServersBaseTimeAndADailyValueResetsOnItsNextDay()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			Round.Home();
			Assert.InRange((OSTimeManager.instance.UTCNow - DateTime.Now).TotalSeconds, -5, 5);
			BRANELORServerRewardRequestManager.instance.todayShareCnt.val = 1;
			// The server's clock moves a day ahead; after the restart the game clock is about 24
			// hours off local time and the share count of 1 is reset to 0.
			server.clockOffset = TimeSpan.FromDays(1);
			GameRun.Restart(GameRun.Title);
			GameRun.Until(() => Application.loadedLevelName == "home");
			Assert.InRange((OSTimeManager.instance.UTCNow - DateTime.Now).TotalHours, 23.9, 24.1);
			Assert.Equal(0, BRANELORServerRewardRequestManager.instance.todayShareCnt.val);
		}
	}

	[Fact]
	public void TheProfileCacheIsEmptiedOnceItsDayHasPassed()
	{
		using (GameRun.Server())
		{
			Round.Home();
			string picture = KakaoLBManager.getFBCacheDir() + KakaoLBManager.fbImgFileNm("g-bob");
			File.WriteAllText(picture, "png");
			Assert.False(BRANELORCacheUtil.needRefreshCache("cache_profile"));
			long tomorrow = DateTimeOffset.UtcNow.AddHours(25).ToUnixTimeSeconds();
			// Syncing to a base time 25 hours on passes the cache's day: the first check asks for
			// a refresh and deletes the cached picture, the second finds nothing left to do.
			OSTimeManager.instance.syncTime(new Hashtable { { "base_time", tomorrow.ToString() } });
			Assert.True(BRANELORCacheUtil.needRefreshCache("cache_profile"));
			Assert.False(File.Exists(picture));
			Assert.False(BRANELORCacheUtil.needRefreshCache("cache_profile"));
		}
	}
}
