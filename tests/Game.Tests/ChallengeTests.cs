using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Challenges played in the host's stadium scene. Swipes (0.3 s from the centre) and where they
	/// cross the goal line: (0, 200) the middle at 1.2 m, (-150, 202) and (150, 202) x = -1.8 and 1.8
	/// at 1.2 m, (-270, 236), (0, 240) and (270, 236) x = -2.6, 0 and 2.6 at 1.8 to 1.9 m; (600, 100)
	/// wide to the right.
	/// </summary>
	public class ChallengeTests
	{
		static SPUIControl ui;
		static GameControllerChallenge control;

		/// <summary>
		/// The challenge as the menu opens it from its mode's card, which plays the newest unlocked
		/// challenge of the mode: this one, unless the prefs unlock another; returns the goal popup.
		/// </summary>
		static string Open(int challenge, params string[] prefs)
		{
			TestGame.Start("Menu", new string[] { TestGame.Int("unlockedChallenge", challenge) }.Concat(prefs).ToArray());
			Engine.Run(1);
			Assert.True(Runner.Tap("ChallengeButton"));
			Engine.Run(1);
			// A tap on a side card brings it to the middle; a tap on the middle card picks it.
			string card = new string[] { "BallsLimitCard", "OnlyTimeCard", "BallsAndTimeCard" }[challenge / 11];
			if (challenge >= 11)
			{
				Assert.True(Runner.Tap(card));
				Engine.Run(1);
			}
			Assert.True(Runner.Tap(card));
			Engine.Run(1);
			Assert.Equal(challenge, Global.matchInfo.challengeNum);
			ui = TestGame.Find<SPUIControl>();
			control = TestGame.Find<GameControllerChallenge>();
			return Runner.Screen();
		}

		static void Begin()
		{
			Assert.True(Runner.Tap("StartButton"));
			Engine.Run(0.6f);
		}

		static void Shoot(float dx, float dy)
		{
			Assert.True(Runner.Swipe(dx, dy, 0.3f));
			Engine.Run(1.5f);
		}

		static int Trophy()
		{
			return ui.trophy.activeSelf ? System.Array.IndexOf(ui.trophyMats, ui.trophy.renderer.sharedMaterial) : -1;
		}

		/// <summary>
		/// Breaks every shield (balls) or reaches copper (time) through the shields' own call.
		/// </summary>
		static void Win()
		{
			int shields = control.levelController.ShieldsInLevel();
			for (int i = 0; i < shields; i++)
			{
				control.IncreaseScore(control.levelController.currentLevelMode == LevelMode.OnlyTimeMode ? control.levelController.currentCopper : 100);
			}
			control.FinishMatch();
			Engine.Run(1);
		}

		[Fact]
		public void BallsChallengeIsWonForATrophyCoinsAndTheNextChallenge()
		{
			string popup = Open(0);
			Assert.Contains("PopupTitle: balls limit - level 1", popup);
			Assert.Contains("GoldGoal: Gold: 4-6 balls left", popup);
			Begin();
			Assert.Contains("BallsLeft: Balls left: 7", Runner.Screen());
			Assert.True(Runner.Swipe(0, 200, 0.3f));
			Engine.Run(0.5f);
			string shot = Runner.Screen();
			Assert.Contains("Score: 100", shot);
			Assert.Contains("ShieldPoints(Clone): +100", shot);
			Assert.Contains("BallsLeft: Balls left: 6", shot);
			Engine.Run(5);

			Assert.Equal(2, Trophy());
			Assert.Equal(15, Global.Currency);
			Assert.Equal(1, PlayerPrefs.GetInt("unlockedChallenge"));
			Assert.Equal(2, PlayerPrefs.GetInt("trophy0"));
			Assert.True(Runner.Tap("NextChallenge"));
			Engine.Run(1);
			Assert.Contains("PopupTitle: balls limit - level 2", Runner.Screen());
		}

		[Fact]
		public void TimeChallengeCountsDownFromSixtyAndIsGradedByScore()
		{
			Assert.Contains("CopperGoal: Copper: 1365 points", Open(11));
			Begin();
			Assert.Contains("Time: 60", Runner.Screen());
			for (int i = 0; i < 7; i++)
			{
				Shoot(-150, 202);
				Shoot(150, 202);
			}
			Assert.Equal(1400, control.Score);
			Assert.False(ui.resultsPane.gameObject.activeSelf);
			Engine.Run(37);

			Assert.Equal(0, Trophy());
			Assert.Equal(5, Global.Currency);
			Assert.Equal(0, PlayerPrefs.GetInt("trophy11"));
		}

		[Theory]
		[InlineData(1364, -1, -1, 0)]
		[InlineData(1560, 2, 1, 10)]
		public void ScoreGivesTheTrophyAndAStoredTrophyIsOnlyRaised(int score, int stored, int trophy, int coins)
		{
			Open(11, TestGame.Int("trophy11", stored));
			Begin();
			control.IncreaseScore(score);
			control.FinishMatch();
			Engine.Run(1);
			Assert.Equal(trophy, Trophy());
			Assert.Equal(coins, Global.Currency);
			Assert.Equal(trophy >= 0, ui.resultsPane.nextChallenge.activeSelf);
			Assert.Equal(System.Math.Max(trophy, stored), PlayerPrefs.GetInt("trophy11", -1));
		}

		[Theory]
		[InlineData(10, 15, 15, "Stadium01", 11)]
		[InlineData(10, 10, 11, "Stadium01", 11)]
		[InlineData(11, 11, 12, "Stadium01", 12)]
		[InlineData(32, 32, 32, "Menu", 32)]
		public void OnlyTheNewestChallengeUnlocksAndNextPlaysTheFollowingOne(int challenge, int unlocked, int unlockedAfter, string scene, int next)
		{
			Open(challenge, TestGame.Int("unlockedChallenge", unlocked));
			Begin();
			Win();
			Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unlockedChallenge"));
			Assert.True(Runner.Tap("NextChallenge"));
			Engine.Run(3);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(next, Global.matchInfo.challengeNum);
		}

		[Theory]
		[InlineData(0, 100, "BallsLeft: Balls left: 5")]
		[InlineData(11, 100, "Time: 15")]
		[InlineData(0, 99, null)]
		public void RunningOutOffersMoreForAHundredCoins(int challenge, int coins, string more)
		{
			Open(challenge, "Data\ts:1." + coins);
			Begin();
			for (int i = 0; i < 7 && challenge == 0; i++)
			{
				Shoot(600, 100);
			}
			Engine.Run(challenge == 0 ? 2 : 61);
			if (more == null)
			{
				Assert.Equal(-1, Trophy());
				Assert.NotNull(Runner.FindTappable("MPPlayAgain"));
				Assert.Equal(coins, Global.Currency);
				return;
			}
			Assert.Contains("OfferText", Runner.Screen());
			Assert.True(Runner.Tap("Yes"));
			Assert.Contains(more, Runner.Screen());
			Assert.Equal(coins - 100, Global.Currency);
		}

		[Theory]
		[InlineData(1, 0)]
		[InlineData(11, 200)]
		public void AShieldScoresOnceAndARepeatHitCostsItsReward(int challenge, int score)
		{
			Open(challenge);
			Begin();
			Shoot(-150, 202);
			Assert.Equal(100, control.Score);
			Engine.Run(2);
			Shoot(-150, 202);
			Assert.Equal(score, control.Score);
		}

		[Fact]
		public void TheBoosterDoublesItsShieldsPoints()
		{
			Open(17);
			Begin();
			SPShield boosted = TestGame.Find<SPBooster>().transform.parent.GetComponent<SPShield>();
			float[] dx = { -270, 0, 270 };
			Shoot(dx[boosted.positionInList], boosted.positionInList == 1 ? 240 : 236);
			Assert.Equal(2 * boosted.reward, control.Score);
		}

		[Fact]
		public void ATouchStopsTheCarouselsCentringAndSnap()
		{
			TestGame.Start("Menu");
			Engine.Run(1);
			Assert.True(Runner.Tap("ChallengeButton"));
			Engine.Run(1);
			ChallengeSwipe carousel = TestGame.Find<ChallengeSwipe>();
			// A tap on the side card starts its centring; a drag back right at once keeps the first.
			Assert.True(Runner.Tap("OnlyTimeCard"));
			Assert.True(Runner.Drag("OnlyTimeCard", 400, 0));
			Engine.Run(3);
			Assert.Equal(0f, carousel.ActualPosition);
			// A finger held still while the carousel snaps holds it there.
			Assert.True(Runner.Drag("OnlyTimeCard", -100, 0));
			float held = carousel.ActualPosition;
			Assert.True(Runner.Drag("OnlyTimeCard", 0, 0));
			Assert.InRange(carousel.ActualPosition, held - 0.02f, held + 0.02f);
		}
	}
}
