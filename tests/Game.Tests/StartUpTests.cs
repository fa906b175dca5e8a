/*
 * Starts the game from build index 0 and checks timing and scene routing: intro to splash, splash
 * to tutorial even with useExpansion on, and title once the tutorial is quit.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void IntroMovesOnToBuildIndexOneAfterThreeSeconds()
	{
		GameRun.Start();
		// 2.9 s stays on index 0; 0.2 s more makes 3.1 s, past the three-second mark.
		EngineHost.Run(2.9f);
		Assert.Equal(0, Application.loadedLevel);
		EngineHost.Run(0.2f);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Login"));
	}

	[Fact]
	public void WithoutExpansionStorageTheSplashGoesOn()
	{
		AppConfig.useExpansion = true;
		try
		{
			GameRun.Start();
			GameRun.Until(() => Application.loadedLevelName == "level_game_tutorial");
		}
		finally { AppConfig.useExpansion = false; }
	}

	[Fact]
	public void ANewPlayerStartsInTheTutorialAndOnceQuitStartsAtTheTitle()
	{
		GameRun.Start();
		GameRun.Until(() => Application.loadedLevelName == "level_game_tutorial");
		Host.Parse("--press", "onClickGamePauseMenu");
		Host.Parse("--press", "coQuitTutorial");
		Host.Parse("--press", "onClickBtnPositive");
		GameRun.Until(() => Application.loadedLevelName == "title");
		GameRun.Restart(0);
		// Index 1 is the splash, so > 1 waits until the game is past it.
		GameRun.Until(() => Application.loadedLevel > 1);
		Assert.Equal("title", Application.loadedLevelName);
	}
}
