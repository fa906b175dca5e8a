/*
 * Checks that the count-up label tween shows a partial value five frames in and the full target,
 * with thousands separator, once its half second ends.
 */
using UnityEngine;
using Xunit;

public class OutsideCodeTests
{
	[Fact]
	public void TweenLabelCountsUpOverFramesToTheTarget()
	{
		GameRun.Start();
		var go = new GameObject("score");
		UILabel label = go.AddComponent<UILabel>();
		var tween = go.AddComponent<BRANELORTweenLabel>();
		tween.setValue(0);
		tween.tweenValue(1000, 0.5f);
		EngineHost.Step(5);
		int midway = int.Parse(label.text.Replace(",", ""));
		Assert.InRange(midway, 1, 999);
		EngineHost.Run(0.6f);
		Assert.Equal("1,000", label.text);
	}
}
