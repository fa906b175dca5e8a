/*
 * Checks a round's life: a ticket spent and the intro shown once, scoring by turns and jumps,
 * ending by standing still or running out of time, the difficulty curve, and no start without
 * tickets.
 */
using Lanlara;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void ARoundSpendsATicketPlaysTheIntroOnceAndEndsOffThePath()
	{
		using (GameRun.Server())
		{
			// With seen false the intro and tutorial are not marked, so two clicks pass them and
			// the positive button confirms before steering.
			Round.Enter(seen: false);
			Host.Parse("--press", "onBtnClicked");
			Host.Parse("--press", "onBtnClicked");
			Host.Parse("--press", "onClickBtnPositive");
			Host.Parse("--steer", "2");
			Round.UntilPlaying();
			// One ticket spent leaves 4.
			Assert.Equal(4, GameProgressManager.GetInstance().TicketCount);
			GameRun.Until(() => Round.Ball.Phase == 3);
			Assert.True(Round.Toy.score >= 2);
			GameRun.Until(() => PlayerPrefs.GetInt("best") == Round.Toy.score);
			Assert.Equal(((int)Round.Toy.score).ToString(AppConfig.kScoreFormat), Object.FindObjectOfType<HighScorePanel>().lblHighScore.GetComponent<UILabel>().text);
			Assert.Equal(1, SecuredPlayerPrefs.GetInt("DF_INTRO_DIALOG_PLAYED", 0));
		}
	}

	[Fact]
	public void ATurnScoresAtOnceAndAJumpScoresOnLandingOnAnotherBlock()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Round.UntilPlaying();
			Round.NoGems();
			Input.PulseAxis("Horizontal", 1f);
			EngineHost.Run(0.5f);
			// A turn scores 1 at once and play goes on; the opposite pulse jumps, scoring 2 one
			// frame later on landing.
			Assert.Equal(1, (int)Round.Toy.score);
			Assert.Equal(2, Round.Ball.Phase);
			Input.PulseAxis("Horizontal", -1f);
			EngineHost.Step();
			Assert.Equal(2, (int)Round.Toy.score);
		}
	}

	[Fact]
	public void StandingStillForSevenSecondsEndsTheRunAlsoAfterAMove()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Round.UntilPlaying();
			// Speed and maximum difficulty at 0 keep the ball on its block; 6.5 seconds is under
			// the seven-second check.
			Round.Ball.velocity = 0;
			Round.Toy.difficulty.maxVal = 0;
			EngineHost.Run(6.5f);
			Assert.Equal(2, Round.Ball.Phase);
			// Moved on its block just before the first check, the ball is checked again seven seconds on.
			Round.Ball.transform.position += new Vector3(0.4f, 0, 0);
			// 8 seconds in all would have ended the run had the move not restarted the count.
			EngineHost.Run(1.5f);
			Assert.Equal(2, Round.Ball.Phase);
			GameRun.Until(() => !Round.Toy.isGameRunning, 10f);
			Assert.Equal(3, Round.Ball.Phase);
		}
	}

	[Fact]
	public void TheRunTimesOutWhenItsTimeRunsDown()
	{
		using (GameRun.Server())
		{
			Round.Enter();
			Round.UntilPlaying();
			Round.Ball.velocity = 0;
			// A fast drop rate runs the time out within 3 seconds.
			Round.Toy.timeDropRate = 60f;
			GameRun.Until(() => !Round.Toy.isGameRunning, 3f);
			Assert.Equal(ToyEngine.GAMEOVER_TYPE.timeout, Round.Toy.gameOverReason);
		}
	}

	[Fact]
	public void DifficultyRisesAfterItsStartTimeUpToItsMaximum()
	{
		var d = new LevelDifficulty { startVal = 1, maxVal = 4, deltaPerSecond = 0.2f, effectiveTimeFrom = 5 };
		d.setElapsedTime(4);
		// Before its start time of 5 seconds the value is 0; at 100 seconds it is held at the
		// maximum 4.
		Assert.Equal(0, d.currentVal);
		d.setElapsedTime(10);
		Assert.Equal(3, d.currentVal, 3);
		d.setElapsedTime(100);
		Assert.Equal(4, d.currentVal);
	}

	[Fact]
	public void WithoutTicketsTheRoundDoesNotStartAndTheMenuShows()
	{
		using (GameServer.Server server = GameRun.Server())
		{
			server.players["guest-0042"] = new GameServer.Player { uid = "guest-0042", tickets = 0 };
			Round.Enter();
			GameRun.Until(() => Object.FindObjectOfType<GameOverMenuPanel>().panelContents.gameObject.activeInHierarchy);
			EngineHost.Run(3f);
			// Phase 1 stays because no ticket could be spent.
			Assert.Equal(1, Round.Ball.Phase);
			Assert.Equal(0, GameProgressManager.GetInstance().TicketCount);
		}
	}
}
