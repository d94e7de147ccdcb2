/*
 * Drives the championship mode both through the menu and by calling ChampionshipInfo directly,
 * then checks the group table, who goes through, knockout progress, elimination, the trophy and
 * the saved state. BackToMenu builds the match info a finished championship match leaves, reloads
 * the Menu and returns the screen text, so results set by AdvancePhase can be read off the panes.
 * WinGroup starts a championship for a nation index and wins all three group rounds 5-0, which
 * leaves it at the semi-final. Each test calls TestGame.Start before touching Global, and the
 * prefs string it returns is passed to Restart to check what outlives a relaunch.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ChampionshipTests
	{
		/// <summary>
		/// Each failed tap fails the test with the control's name as the message, and the taps
		/// after it are skipped.
		/// </summary>
		static void TapAll(params string[] names)
		{
			foreach (string name in names)
			{
				Assert.True(Runner.Tap(name), name);
			}
		}

		/// <summary>
		/// Back in the menu after a championship match, as the match's end leaves it.
		/// </summary>
		static string BackToMenu()
		{
			Global.matchInfo = new MatchInfo(MatchInfo.GameMode.PenaltySP, Global.championship.GetPlayer(), Global.nations[0], 0);
			// With this flag set, the reloaded menu opens on the championship's own panes (ladder,
			// won, eliminated), as the asserts on the returned screen show.
			Global.matchInfo.isChampionship = true;
			Application.LoadLevel("Menu");
			// One second lets the menu's panes come in before the screen is read.
			Engine.Run(1);
			return Runner.Screen();
		}

		static ChampionshipInfo WinGroup(int nation)
		{
			ChampionshipInfo championship = Global.NewChampionship(nation);
			for (int round = 0; round < 3; round++)
			{
				// A group round never ends the championship, so AdvancePhase returns false for
				// each of the three wins.
				Assert.False(championship.AdvancePhase(5, 0));
			}
			return championship;
		}

		[Fact]
		public void ChampionshipRunsFromTheGroupToTheTitleThroughTheMenu()
		{
			string prefs = TestGame.Start("Menu");
			Engine.Run(1);
			// The second tap on the same flag confirms it; Flag3 is nations[2], Spain, the team
			// asserted below.
			TapAll("SingleButton", "ChampButton");
			Engine.Run(3);
			TapAll("Flag3", "Flag3");
			Engine.Run(2);
			TapAll("Stadium1", "Stadium1");
			Engine.Run(1);
			Assert.Contains("Row4Played: 0", Runner.Screen());
			TapAll("GroupNext");
			Engine.Run(1);
			Assert.Contains("MatchPhase: Group round 1", Runner.Screen());
			TapAll("MatchPlay");
			Engine.Run(0.5f);

			ChampionshipInfo championship = Global.championship;
			Assert.Equal("Stadium01", Application.loadedLevelName);
			Assert.True(Global.matchInfo.isChampionship);
			Assert.Equal(MatchInfo.GameMode.PenaltySP, Global.matchInfo.gameMode);
			Assert.Same(Global.nations[2], Global.matchInfo.player);
			// In group round 1 the player meets group[1].
			Assert.Same(championship.group[1].nation, Global.matchInfo.opponent);

			// The match played to its end: every player's shot a goal, every computer's shot saved.
			GameControllerPenalty match = TestGame.Find<GameControllerPenalty>();
			for (int turn = 0; turn < 10; turn++)
			{
				// The player's turns show a "[" marker in the player's row, so the player scores
				// five and the computer has five saved, 5-0.
				match.BallHit(match.ui.matchStatus.playerBalls.text.Contains("[") ? GameTrigger.Type.Goal : GameTrigger.Type.Keeper);
				Engine.Run(1.3f);
			}
			Engine.Run(3);
			Assert.Equal(5, Global.Currency);
			TapAll("BackToMenu");
			Engine.Run(1);
			string screen = Runner.Screen();
			Assert.Contains("Row1Team: Spain", screen);
			Assert.Contains("Row1Wins: 1", screen);
			// Rows 2 and 4 also show one match because both pairs of the group play in every
			// round.
			Assert.Contains("Row2Played: 1", screen);
			Assert.Contains("Row4Played: 1", screen);

			// The two remaining group rounds are played directly on the object; 4-2 and 3-1 bring
			// the wins to three.
			Assert.False(championship.AdvancePhase(4, 2));
			Assert.False(championship.AdvancePhase(3, 1));
			Assert.Contains("LadderPhase: Semi-final", BackToMenu());
			Assert.False(championship.AdvancePhase(5, 4));
			Assert.Contains("LadderTeams: Spain - ", BackToMenu());
			// AdvancePhase returns true only for the final's result; here 2-1 wins the title.
			Assert.True(championship.AdvancePhase(2, 1));
			Assert.Contains("WonTeam: Spain", BackToMenu());
			// A call after the title changes nothing shown: unlockedTrophy goes from -1 to 0, the
			// first cup, shown as "Cup 1 won".
			Assert.False(championship.AdvancePhase(2, 1));
			Assert.Equal(0, Global.unlockedTrophy);
			TapAll("WonNext");
			Engine.Run(1);
			Assert.Contains("Trophy1Model: [Cup 1 won]", Runner.Screen());

			// Relaunching on the saved prefs shows the won cup was stored.
			TestGame.Restart(prefs, "Menu");
			Engine.Run(1);
			Assert.Contains("Trophy1Model: [Cup 1 won]", Runner.Screen());
		}

		[Fact]
		public void GroupTableRanksByWinsThenDifferenceThenDraw()
		{
			TestGame.Start("Menu");
			ChampionshipInfo championship = Global.NewChampionship(0);
			int[] wins = { 1, 2, 1, 1 };
			int[] differences = { 2, -1, 2, 3 };
			for (int i = 0; i < 4; i++)
			{
				championship.group[i].wins = wins[i];
				championship.group[i].pointDiff = differences[i];
			}
			// Ranking by wins then difference: group[1] (2 wins) first, group[3] (1 win, +3)
			// second, then group[0] and group[2] tied on 1 win and +2 keep their group order.
			ChampGroupTeam[] ranked = championship.GetRankedGroup();
			Assert.Equal(new ChampGroupTeam[] { championship.group[1], championship.group[3], championship.group[0], championship.group[2] }, ranked);
		}

		[Theory]
		[InlineData(5, 0, true)]
		[InlineData(0, 5, false)]
		public void TopTwoOfTheGroupGoThrough(int playerGoals, int opponentGoals, bool through)
		{
			TestGame.Start("Menu");
			ChampionshipInfo championship = Global.NewChampionship(0);
			for (int round = 0; round < 3; round++)
			{
				Assert.False(championship.isOut);
				Assert.False(championship.AdvancePhase(playerGoals, opponentGoals));
			}
			int played = 0;
			foreach (ChampGroupTeam team in championship.group)
			{
				played += team.played;
			}
			// Four teams play once in each of three rounds: 4 × 3 = 12.
			Assert.Equal(12, played);
			Assert.Equal(!through, championship.isOut);
			// The "Championship" save stays only while the player is still in.
			Assert.Equal(through, PlayerPrefs.HasKey("Championship"));
			if (through)
			{
				ChampGroupTeam[] ranked = championship.GetRankedGroup();
				// knockoutTeams[0] holds the player's nation index (0 here) as group winner,
				// knockoutTeams[2] the runner-up's index.
				Assert.Equal(new int[] { 0, System.Array.IndexOf(Global.nations, ranked[1].nation) }, new int[] { championship.knockoutTeams[0], championship.knockoutTeams[2] });
				foreach (ChampGroupTeam team in championship.group)
				{
					Assert.NotSame(team.nation, championship.GetOpponent());
				}
			}
			else
			{
				Assert.Contains("EliminatedPhase: Group round 3", BackToMenu());
			}
		}

		[Fact]
		public void TeamOutAfterWinningItsLastGroupMatchIsNotCrowned()
		{
			TestGame.Start("Menu");
			ChampionshipInfo championship = Global.NewChampionship(4);
			// Jumps to the last group round; with the other three on 2 wins, a first win still
			// leaves the player below the top two.
			championship.phase = 2;
			for (int i = 1; i < 4; i++)
			{
				championship.group[i].wins = 2;
			}
			Assert.False(championship.AdvancePhase(5, 0));
			Assert.True(championship.isOut);
			Assert.False(championship.isWon);
			Assert.Equal(-1, Global.unlockedTrophy);
			string screen = BackToMenu();
			Assert.Contains("EliminatedTeam: France", screen);
			Assert.Contains("EliminatedPhase: Group round 3", screen);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void KnockoutLossEndsItAndOnlyTheFinalGivesTheEndFlag(bool inFinal)
		{
			TestGame.Start("Menu");
			// WinGroup(1) leaves the semi-final; in the final case a 2-1 semi win comes first, so
			// the 1-3 loss returns true only there.
			ChampionshipInfo championship = WinGroup(1);
			if (inFinal)
			{
				Assert.False(championship.AdvancePhase(2, 1));
				Assert.Equal("Final", championship.GetPhaseName());
			}
			Assert.Equal(inFinal, championship.AdvancePhase(1, 3));
			Assert.True(championship.IsOver());
			Assert.False(championship.isWon);
			Assert.Equal(-1, Global.unlockedTrophy);
			// After a loss no saved championship can be loaded.
			Assert.Null(ChampionshipInfo.CreateAndLoad());
		}

		[Fact]
		public void SavedChampionshipLoadsInTheSameStateOnTheNextLaunch()
		{
			string prefs = TestGame.Start("Menu");
			ChampionshipInfo saved = WinGroup(6);
			// stadiumNum is set after the group so the save must carry a changed field.
			saved.stadiumNum = 2;
			saved.Save();

			TestGame.Restart(prefs, "Menu");
			Engine.Run(1);
			TapAll("SingleButton", "ChampButton");
			Engine.Run(1);
			// With a save present, ChampButton opens the load pane on the saved phase.
			Assert.Contains("ChampLoadPhase: Semi-final", Runner.Screen());
			ChampionshipInfo loaded = Global.championship;
			Assert.Equal(new int[] { saved.phase, saved.stadiumNum }, new int[] { loaded.phase, loaded.stadiumNum });
			Assert.Equal(saved.knockoutTeams, loaded.knockoutTeams);
			for (int i = 0; i < 4; i++)
			{
				ChampGroupTeam a = saved.group[i], b = loaded.group[i];
				// Nations are compared by name because the loaded group holds its own objects.
				Assert.Equal(new object[] { a.nation.name, a.played, a.wins, a.losses, a.pointDiff, a.isPlayer }, new object[] { b.nation.name, b.played, b.wins, b.losses, b.pointDiff, b.isPlayer });
			}
			TapAll("ChampContinue");
			Engine.Run(1);
			// WinGroup(6) is Italy; Continue shows the ladder against the saved next opponent.
			Assert.Contains("LadderTeams: Italy - " + saved.GetOpponent().name, Runner.Screen());
		}
	}
}
