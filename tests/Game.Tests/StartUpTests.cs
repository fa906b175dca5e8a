using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void IntroMovesOnToBuildIndexOneAfterThreeSeconds()
	{
		GameRun.Start();
		EngineHost.Run(2.9f);
		Assert.Equal(0, Application.loadedLevel);
		EngineHost.Run(0.2f);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Login"));
	}
}
