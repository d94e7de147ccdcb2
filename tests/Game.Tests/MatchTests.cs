using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The penalty match, the tutorial and training in the host's stadium, on the host's seed 1.
	/// </summary>
	public class MatchTests
	{
		/// <summary>
		/// The stadium with a match of the mode; the player shoots first.
		/// </summary>
		static GameControllerPenalty Stadium(MatchInfo.GameMode mode, params string[] prefs)
		{
			TestGame.Start("Stadium01", prefs);
			Global.matchInfo = new MatchInfo(mode, Global.nations[0], Global.nations[1], 0);
			Engine.LoadScene("Stadium01");
			Engine.Run(0.5f);
			return TestGame.Find<GameControllerPenalty>();
		}

		static bool PlayerShoots(GameControllerPenalty control)
		{
			return control.ui.matchStatus.playerBalls.text.Contains("[");
		}

		/// <summary>
		/// Runs until a swipe is taken on the swipe area, or the seconds run out.
		/// </summary>
		static bool WaitForSwipe(GameControllerPenalty control, float seconds)
		{
			for (float t = 0; t < seconds; t += Engine.FrameTime)
			{
				if (control.isReadyForSwipe && control.ui.swipeCanvas.activeInHierarchy)
				{
					return true;
				}
				Engine.Frame();
			}
			return false;
		}

		static bool Unlocked(string name)
		{
			foreach (Achievement achievement in AchievementsController.penalty)
			{
				if (achievement.AchievementName == name)
				{
					return achievement.IsUnlocked;
				}
			}
			return false;
		}

		[Fact]
		public void ShootoutBySwipesPausesAndEndsWithResultsThenQuitsToMenu()
		{
			TestGame.Start("Stadium01");
			Random.seed = 2;
			Engine.Run(0.5f);
			GameControllerPenalty control = TestGame.Find<GameControllerPenalty>();
			Assert.True(Runner.Tap("PauseButton"));
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Runner.Tap("ResumeButton"));
			Assert.Equal(1f, Time.timeScale);

			// The keeper's dives toward the computer's shots of seed 2: wide, low right, middle, left, left.
			Vector2[] dives = { new Vector2(-550, 150), new Vector2(380, 40), new Vector2(0, 150), new Vector2(-320, 150), new Vector2(-240, 150) };
			int keeperTurn = 0;
			ResultsPane results = control.ui.resultsPane;
			while (WaitForSwipe(control, 5))
			{
				if (PlayerShoots(control))
				{
					Runner.Swipe(-60, 220, 0.2f);
				}
				else
				{
					Runner.Swipe(dives[keeperTurn].x, dives[keeperTurn++].y, 0.2f);
				}
			}
			Engine.Run(3);
			Assert.True(results.gameObject.activeSelf);
			Assert.Equal("5", results.rounds.text);
			Assert.Equal("5 2 3 0 0 0", string.Join(" ", results.goalsPlayer.text, results.goalsOpponent.text,
				results.savesPlayer.text, results.savesOpponent.text, results.missesPlayer.text, results.missesOpponent.text));
			Assert.True(Unlocked("Did I win?"));
			Assert.False(Unlocked("Tie breaker!"));

			Runner.Back();
			Assert.True(Runner.Tap("QuitButton"));
			Assert.Equal("Loader", Application.loadedLevelName);
			Engine.Run(1);
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void PauseHoldsTheComputersKickInSlowMotionUntilResume()
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			control.BallHit(GameTrigger.Type.Goal);
			// The keeper's turn starts 1.2 s on, the computer kicks a second later and the ball
			// flies 1.1 s after that, in slow motion.
			Engine.Run(3.4f);
			Assert.InRange(Time.timeScale, 0.001f, 0.99f);
			Assert.True(Runner.Tap("PauseButton"));
			Engine.Run(3);
			Assert.Equal(0f, Time.timeScale);
			MatchInfo match = Global.matchInfo;
			Assert.Equal(0, match.opponentGoals + match.opponentSaves + match.opponentMisses);

			Assert.True(Runner.Tap("ResumeButton"));
			Assert.InRange(Time.timeScale, 0.001f, 0.99f);
			Engine.Run(3);
			Assert.Equal(1, match.opponentGoals + match.opponentSaves + match.opponentMisses);
		}

		[Fact]
		public void RestartJustAfterAResultOpensOnThePlayersKickAndBothKickFiveTimes()
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			control.BallHit(GameTrigger.Type.Goal);
			Engine.Run(0.2f);
			Assert.True(Runner.Tap("PauseButton"));
			Assert.True(Runner.Tap("RestartButton"));
			for (int turn = 0; turn < 10; turn++)
			{
				Engine.Run(0.1f);
				Assert.Equal(turn % 2 == 0, PlayerShoots(control));
				control.BallHit(turn % 2 == 0 ? GameTrigger.Type.Goal : GameTrigger.Type.Miss);
				Engine.Run(1.2f);
			}
			Engine.Run(3);
			ResultsPane results = control.ui.resultsPane;
			Assert.True(results.gameObject.activeSelf);
			Assert.Equal("5 5", results.goalsPlayer.text + " " + results.missesOpponent.text);
		}

		/// <summary>
		/// The keeper's stage: time stands still a second after the fixed kick to the keeper's left
		/// starts, until the dive; the popup shows its result.
		/// </summary>
		static void Dive(float dx, string result)
		{
			for (int frame = 0; frame < 600 && Time.timeScale > 0; frame++)
			{
				Engine.Frame();
			}
			Assert.Equal(0f, Time.timeScale);
			Runner.Swipe(dx, 150, 0.1f);
			Engine.Run(0.5f);
			Assert.Contains("ShotResultPopup: [" + result + "]", Runner.Screen());
		}

		/// <summary>
		/// Stage 0 a goal; stage 1 a save by a dive up and to the left, as the finger shows.
		/// </summary>
		static void GoalThenSave(GameControllerPenalty control)
		{
			Assert.True(WaitForSwipe(control, 2));
			Runner.Swipe(-60, 220, 0.2f);
			Dive(-336, "Great save!");
			Engine.Run(3);
		}

		[Fact]
		public void TutorialOfTheFirstLaunchTakesAGoalAndASaveThenGoesToTheMenu()
		{
			string prefs = TestGame.Start("Boot");
			Engine.Run(1);
			Assert.True(Runner.Tap("PolicyClose"));
			Engine.Run(8);
			GameControllerTutorial control = TestGame.Find<GameControllerTutorial>();
			// A shot the keeper saves is tried again, also when the ball then crosses the line.
			Assert.True(WaitForSwipe(control, 2));
			Runner.Swipe(0, 200, 0.2f);
			Engine.Run(1.8f);
			Assert.Contains("ShotResultPopup: [Saved]", Runner.Screen());
			control.BallHit(GameTrigger.Type.Goal);
			Assert.True(WaitForSwipe(control, 2));
			Runner.Swipe(-60, 220, 0.2f);
			Engine.Run(1.8f);
			Assert.Contains("ShotResultPopup: [Goal!]", Runner.Screen());
			// A dive the other way lets the ball in, and the keeper's stage starts over.
			Dive(336, "Try again");
			Dive(-336, "Great save!");
			Engine.Run(3);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.False(Unlocked("Freshman"));

			TestGame.Restart(prefs, "Boot");
			Engine.Run(9);
			Assert.Equal("Menu", Application.loadedLevelName);
			MatchInfo.NewTutorial();
			Engine.LoadScene("Stadium01");
			GoalThenSave(TestGame.Find<GameControllerTutorial>());
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(Unlocked("Freshman"));
		}

		[Fact]
		public void TrainingTurnsGoOnWithoutResultsAndTheSwapButtonChangesSides()
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.Training);
			MatchInfo match = Global.matchInfo;
			Assert.True(Unlocked("Work it out"));
			for (int i = 0; i < 6; i++)
			{
				Assert.True(WaitForSwipe(control, 4));
				Runner.Swipe(-60, 220, 0.2f);
			}
			Engine.Run(3);
			Assert.Equal(6, match.playerGoals + match.playerSaves + match.playerMisses);
			Assert.Equal(0, match.round);
			Assert.False(control.ui.resultsPane.gameObject.activeSelf);
			Assert.False(control.ui.matchStatus.gameObject.activeSelf);

			// As keeper the computer shoots every turn.
			Assert.True(Runner.Tap("SwapButton"));
			Engine.Run(10);
			Assert.Equal(2, match.opponentGoals + match.opponentSaves + match.opponentMisses);
			Assert.Equal(6, match.playerGoals + match.playerSaves + match.playerMisses);
		}

		[Fact]
		public void NoticeUpWhenTrainingIsQuitLetsTheMenusNextNoticeShow()
		{
			Stadium(MatchInfo.GameMode.Training, "Data\ts:1.1000");
			Assert.Contains("AchievementName: Work it out", Runner.Screen());
			Assert.True(Runner.Tap("PauseButton"));
			Assert.True(Runner.Tap("QuitButton"));
			Engine.Run(2);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(Runner.Tap("SingleButton") && Runner.Tap("TrainingButton"));
			// The team pick's pages turn once its flags have come in.
			Engine.Run(3);
			Assert.True(Runner.Tap("PageUp") && Runner.Tap("Flag1") && Runner.Tap("UnlockYes"));
			Engine.Run(3);
			Assert.Contains("AchievementName: Suit up!", Runner.Screen());
		}

		/// <summary>
		/// The swipe's time (doubled, 0.2 to 1) weighs the impulse; its side and height give the
		/// direction, the height clamped.
		/// </summary>
		[Theory]
		[InlineData(-60, 220, 0.2f, -17.65f, 63.1f, 278.4f)]
		[InlineData(0, 300, 0.05f, 0, 99.15f, 291.6f)]
		[InlineData(-800, 40, 0.3f, -117.2f, 0, 236.5f)]
		public void SwipeGivesTheKickItsImpulse(float dx, float dy, float seconds, float x, float y, float z)
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			Runner.Swipe(dx, dy, seconds);
			Rigidbody body = control.ball.rigidbody;
			for (int frame = 0; frame < 120 && body.isKinematic; frame++)
			{
				Engine.Frame();
			}
			Vector3 impulse = body.velocity * body.mass;
			Assert.Equal(x, impulse.x, 0.5f);
			Assert.Equal(y, impulse.y, 0.5f);
			Assert.Equal(z, impulse.z, 0.5f);
		}

		/// <summary>
		/// The goal's triggers on the player's kick, then the turn's end: a post counts as a miss
		/// unless the ball goes on into the net; what follows a save is ignored.
		/// </summary>
		[Theory]
		[InlineData("Goal", 1, 0, 0, "o - - - -")]
		[InlineData("Keeper Goal", 0, 1, 0, "x - - - -")]
		[InlineData("Miss", 0, 0, 1, "x - - - -")]
		[InlineData("Gate Goal", 1, 0, 0, "o - - - -")]
		[InlineData("Gate", 0, 0, 1, "x - - - -")]
		public void TriggersCountTheTurn(string triggers, int goals, int saves, int misses, string row)
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			foreach (string trigger in triggers.Split(' '))
			{
				control.BallHit((GameTrigger.Type)System.Enum.Parse(typeof(GameTrigger.Type), trigger));
			}
			Engine.Run(1.1f);
			MatchInfo match = Global.matchInfo;
			Assert.Equal(goals + " " + saves + " " + misses, match.playerGoals + " " + match.playerSaves + " " + match.playerMisses);
			Assert.Equal(row, control.ui.matchStatus.playerBalls.text);
		}

		[Fact]
		public void DrawAfterFiveRoundsGoesToSuddenDeath()
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			for (int turn = 0; turn < 10; turn++)
			{
				control.BallHit(GameTrigger.Type.Goal);
				Engine.Run(1.3f);
			}
			Assert.True(Unlocked("Tie breaker!"));
			Assert.Equal("[-] - - - -", control.ui.matchStatus.playerBalls.text);
			Assert.False(control.ui.resultsPane.gameObject.activeSelf);

			control.BallHit(GameTrigger.Type.Goal);
			Engine.Run(1.3f);
			control.BallHit(GameTrigger.Type.Miss);
			Engine.Run(3);
			Assert.True(control.ui.resultsPane.gameObject.activeSelf);
			Assert.Equal("6", control.ui.resultsPane.rounds.text);
			Assert.True(Unlocked("Hope smasher"));
		}

		/// <summary>
		/// The keeper's swipe, mirrored: the middle stays put, low dives too; only the high side
		/// catches tween the keeper out (the clips move his hands).
		/// </summary>
		[Theory]
		[InlineData(0, 150, "central_high_catch", 0)]
		[InlineData(0, 40, "central_catch", 0)]
		[InlineData(0, -40, "central_low_catch", 0)]
		[InlineData(200, 20, "right_long_catch", 0)]
		[InlineData(-200, 20, "left_long_catch", 0)]
		[InlineData(200, 150, "right_high_catch", -2.67f)]
		[InlineData(-200, 150, "left_high_catch", 2.67f)]
		public void KeeperDivesAsSwiped(float dx, float dy, string clip, float x)
		{
			GameControllerPenalty control = Stadium(MatchInfo.GameMode.PenaltySP);
			control.LaunchKeeper(dx, dy, 0);
			Assert.True(control.keeper.animation.IsPlaying(clip));
			Engine.Run(1.5f);
			Assert.Equal(x, control.keeper.transform.position.x, 0.05f);
		}
	}
}
