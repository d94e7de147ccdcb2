/*
 * Drives the main menu: each test seeds prefs, starts the Menu scene, taps controls by name and
 * runs the engine so animated panes settle, then checks the loaded scene, Global state,
 * PlayerPrefs and screen text. StartMenu waits a second for the main pane, and TeamPick goes on to
 * the nation pick and waits until its flags are in and its pages turn. Flags and stadiums need a
 * second tap on the same item to confirm; the first only selects. The prefs string from
 * TestGame.Start is reused with Restart to prove settings and unlocks persist.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Prefs entries are written before the scene starts, so the menu reads them on launch.
		/// </summary>
		static MMControl StartMenu(params string[] prefs)
		{
			TestGame.Start("Menu", prefs);
			Engine.Run(1);
			return TestGame.Find<MMControl>();
		}

		/// <summary>
		/// Stops at the first tap that misses, naming the control in the failure.
		/// </summary>
		static void TapAll(params string[] names)
		{
			foreach (string name in names)
			{
				Assert.True(Runner.Tap(name), name);
			}
		}

		/// <summary>
		/// Main pane to the team pick, once the flags have come in and the pages unlocked.
		/// </summary>
		static MMControl TeamPick(params string[] prefs)
		{
			MMControl control = StartMenu(prefs);
			TapAll("SingleButton", "TrainingButton");
			// At one second a page turn is still ignored, so three seconds let PageUp work.
			Engine.Run(3);
			return control;
		}

		[Fact]
		public void PickedTeamAndStadiumStartTheTrainingMatch()
		{
			TeamPick();
			// Flag2 is nations[1]; the second tap confirms, and the index is stored as
			// LastPlayedNation 1.
			TapAll("Flag2", "Flag2");
			Engine.Run(2);
			TapAll("Stadium1", "Stadium1");
			Engine.Run(0.5f);

			Assert.Equal("Stadium01", Application.loadedLevelName);
			Assert.Equal(MatchInfo.GameMode.Training, Global.matchInfo.gameMode);
			Assert.Same(Global.nations[1], Global.matchInfo.player);
			Assert.NotSame(Global.matchInfo.player, Global.matchInfo.opponent);
			// Stadium1 on screen is stadium 0 in the match info.
			Assert.Equal(0, Global.matchInfo.stadiumNum);
			Assert.Equal(1, PlayerPrefs.GetInt("LastPlayedNation"));
		}

		[Fact]
		public void BuyingALockedTeamTakesItsPriceAndOpensTheFlag()
		{
			TeamPick("Data\ts:1.1000");
			// Eight flags a page, so Flag1 of page 2 is team 8, the index checked in Unlockables
			// and the "UnlockedTeams" string.
			TapAll("PageUp", "Flag1");
			Assert.Contains("UnlockPrice: 200", Runner.Screen());
			TapAll("UnlockYes");

			// Paying the 200 price leaves 800 coins, and the "Data" entry is rewritten to "1.800".
			Assert.Equal(800, Global.Currency);
			Assert.True(Unlockables.teams[8]);
			Assert.Null(GameObject.Find("Flag1Padlock"));
			Assert.Equal('1', PlayerPrefs.GetString("UnlockedTeams")[8]);
			Assert.Equal("1.800", PlayerPrefs.GetString("Data"));
			// An unlocked flag confirms on two taps like any other and opens the stadium pick.
			TapAll("Flag1", "Flag1");
			Engine.Run(2);
			Assert.True(TestGame.Find<MMControl>().panes.stadiumPick.isReadyForAction);
		}

		[Fact]
		public void OptionsSwitchMusicAndVibrationAndKeepThem()
		{
			string prefs = TestGame.Start("Menu");
			Engine.Run(1);
			// One tap each turns music off and vibration on.
			TapAll("OptionsButton", "MusicButton", "VibrationButton");
			Assert.Equal(0f, TestGame.Find<MMAudio>().bgm.volume);
			Assert.Contains("MusicLabel: Music: off", Runner.Screen());

			// After a relaunch both settings are read back and the music volume is applied at
			// once.
			TestGame.Restart(prefs, "Menu");
			Engine.Run(1);
			Assert.Equal(0f, Options.musicVolume);
			Assert.True(Options.vibrationsEnabled);
			Assert.Equal(0f, TestGame.Find<MMAudio>().bgm.volume);
			TapAll("OptionsButton");
			string screen = Runner.Screen();
			Assert.Contains("MusicLabel: Music: off", screen);
			Assert.Contains("SoundLabel: Sound: on", screen);
			Assert.Contains("VibrationLabel: Vibration: on", screen);
		}

		[Fact]
		public void AchievementsScreenListsAGroupScrollsAndGoesBack()
		{
			StartMenu("OtherAchievements\ts:1:0:0:0:");
			TapAll("AchievementsButton", "OtherAchievements");
			Engine.Run(1);
			AchievementsController screen = TestGame.Find<AchievementsController>();
			// The seeded entry yields four rows in this group; the first is unlocked at full
			// alpha, the second locked at half.
			Assert.Equal(4, screen.ListCount);
			AchievementPrefab[] rows = screen.bars.GetComponentsInChildren<AchievementPrefab>();
			Assert.Equal("Suit up!", rows[0].achievementName.text);
			Assert.Contains("Background: [Unlocked]", Runner.Screen());
			Assert.Contains("Background: [Locked]", Runner.Screen());
			Assert.Equal(1f, rows[0].background.sharedMaterial.color.a);
			Assert.Equal(0.5f, rows[1].background.material.color.a, 2);

			// A drag moves the bars off their resting y of -20.
			Assert.True(Runner.Drag("AchievementBars", 0, 100));
			Assert.NotEqual(-20f, screen.bars.localPosition.y);
			TapAll("AchievementsGroupBack");
			Engine.Run(0.1f);
			// Going back from a group empties the list and shows the group labels again.
			Assert.Equal(0, screen.ListCount);
			Assert.Contains("PenaltyLabel: Penalty", Runner.Screen());
			TapAll("AchievementsBack");
			Assert.False(screen.gameObject.activeSelf);
		}

		[Fact]
		public void BackKeyClosesTheTopWindowThenThePaneThenAsksToQuit()
		{
			MMControl control = StartMenu();
			WindowManager windows = control.windowManager;
			// Three windows stack up; each Back closes only the topmost.
			TapAll("CreditsButton", "TutorialButton", "OptionsButton");

			Runner.Back();
			Assert.False(windows.options.activeSelf);
			Assert.True(windows.tutorialPrompt.activeSelf);
			Runner.Back();
			Assert.False(windows.tutorialPrompt.activeSelf);
			Assert.True(windows.credits.gameObject.activeSelf);
			Runner.Back();
			Assert.False(windows.credits.gameObject.activeSelf);

			TapAll("SingleButton", "TrainingButton");
			Engine.Run(2);
			// Back on the nation pick returns to the main pane; only Back on the bare main pane
			// opens the quit prompt, Back again closes it.
			Runner.Back();
			Engine.Run(1);
			Assert.False(control.panes.nationPick.isReadyForAction);
			Assert.True(control.panes.main.isReadyForAction);
			Assert.False(windows.quitPrompt.activeSelf);
			Runner.Back();
			Assert.True(windows.quitPrompt.activeSelf);
			Runner.Back();
			Assert.False(windows.quitPrompt.activeSelf);
			Runner.Back();
			TapAll("QuitYes");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void PagesTurnOnlyWithinTheNationsAndNotWhileTheFlagsComeIn()
		{
			StartMenu();
			TapAll("SingleButton", "TrainingButton");
			Engine.Run(1);
			// Tapped while flags still come in, PageUp is ignored and Brazil stays first.
			TapAll("PageUp");
			Assert.Contains("Flag1Name: Brazil", Runner.Screen());

			Engine.Run(2);
			TapAll("PageDown");
			Assert.Contains("Flag1Name: Brazil", Runner.Screen());
			// PageDown on page 1 does nothing, and four PageUp stop at page 4 of 4: 32 nations, so
			// Flag8 there is nations[31].
			TapAll("PageUp", "PageUp", "PageUp", "PageUp");
			string screen = Runner.Screen();
			Assert.Contains("Page4: Page 4 of 4", screen);
			Assert.Contains("Flag8Name: " + Global.nations[31].name, screen);
		}

		[Fact]
		public void OnlyASecondTapOnTheSameFlagOrStadiumConfirms()
		{
			MMControl control = TeamPick();
			// A tap on a different flag moves the selection to index 2 without confirming.
			TapAll("Flag2", "Flag3");
			Engine.Run(0.5f);
			Assert.Equal(2, control.selectedNation);
			Assert.True(control.panes.nationPick.isReadyForAction);

			TapAll("Flag3");
			Engine.Run(2);
			Assert.True(control.panes.stadiumPick.isReadyForAction);
			// Stadium2 is locked: the tap opens its unlock prompt, the selection stays 0 and no
			// match starts.
			TapAll("Stadium1", "Stadium2");
			Assert.Equal(0, control.selectedStadium);
			Assert.Contains("UnlockType: stadium", Runner.Screen());
			Engine.Run(0.5f);
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void CupsAboveTheUnlockedTrophyStayLocked()
		{
			// UnlockedTrophy 1 means cups 1 and 2 are won and cup 3 stays locked.
			MMControl control = StartMenu(TestGame.Int("UnlockedTrophy", 1));
			Assert.Contains("Trophy2Model: [Cup 2 won]", Runner.Screen());
			Assert.DoesNotContain("Trophy2Sign", Runner.Screen());
			TapAll("TrophyButton");
			Assert.Contains("Cup2Model: [Cup 2 won]", Runner.Screen());
			Assert.Contains("Cup3Model: [Cup 3 locked]", Runner.Screen());
			Runner.Back();
			Assert.False(control.trophyCabinet.activeSelf);
		}
	}
}
