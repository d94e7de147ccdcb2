/*
 * Builds the main menu scene. It makes the rater if needed, a camera tagged MainCamera, and then
 * MMControl, whose Panes object each builder fills in turn: the main pane, team pick, stadium
 * pick, challenge and the six championship panes. Windows then hangs its buttons under the main
 * pane's corner group, so MainMenu has to run before it. Last come the trophy cabinet, the coins
 * label, the music and the debug overlay. Make.Scene fills any field these builders leave unset.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The main menu: the menu control with its panes (main, team pick, stadium pick, challenge, the
	/// championship's six), the windows, the achievements screen, the trophy cabinet, the coins
	/// label and the music. The control comes first, as its Awake loads the saved data the others
	/// read in theirs.
	/// </summary>
	public static class MenuScene
	{
		/// <summary>
		/// Sets both how many trophies the main pane has and how many cups the trophy cabinet has.
		/// </summary>
		const int cupCount = 5;

		public static void Build()
		{
			BootScene.EnsureRater();
			GameObject camera = Make.Obj("MenuCamera", null);
			camera.AddComponent<Camera>();
			// The tag makes this the camera Camera.main returns.
			camera.tag = "MainCamera";

			MMControl control = Make.Obj("MMControl", null).AddComponent<MMControl>();
			// Panes is created empty here. Each builder below sets one or more of its fields, and
			// Windows reads panes.main.
			control.panes = new Panes();
			control.panes.main = MainMenu(control);
			control.panes.nationPick = NationPick(control);
			control.panes.stadiumPick = StadiumPick(control);
			control.panes.challengePane = Challenge(control);
			Championship(control);
			Windows(control);
			Trophies(control);

			// The coins label has no parent and starts empty.
			Make.Text("CurrencyLabel", null, "").gameObject.AddComponent<CurrencyLabel>();
			AudioSource music = Make.Obj("MMAudio", null).AddComponent<AudioSource>();
			music.volume = 1f;
			// bgm is the same AudioSource just set to full volume.
			music.gameObject.AddComponent<MMAudio>().bgm = music;
			Scenes.DebugOverlay();
		}

		/// <summary>
		/// Every pane is a root object whose control points back at MMControl.
		/// </summary>
		static T Pane<T>(string name, MMControl control) where T : MMPane
		{
			T pane = Make.Obj(name, null).AddComponent<T>();
			pane.control = control;
			return pane;
		}

		static MainPane MainMenu(MMControl control)
		{
			MainPane main = Pane<MainPane>("MainPane", control);
			Transform t = main.transform;
			Make.Text("MenuTitle", t, "Penalty shootout");
			main.singleButton = Make.Button("SingleButton", t, main, "SingleAction").gameObject;
			// The single-player submenu starts hidden, with its three buttons inside it.
			main.singleSubmenu = Make.Inactive("SingleSubmenu", t);
			Make.Button("ChampButton", main.singleSubmenu.transform, main, "ChampAction");
			Make.Button("TrainingButton", main.singleSubmenu.transform, main, "TrainingAction");
			Make.Button("SingleBack", main.singleSubmenu.transform, main, "BackFromSingleAction");
			Make.Button("ChallengeButton", t, main, "ChallengeAction");
			Make.Button("TrophyButton", t, main, "TrophyAction");
			main.shopButton = Make.Button("ShopButton", t, main, "ShopAction").gameObject;
			main.cornerButtons = Make.Obj("CornerButtons", t);
			main.trophies = new GameObject[cupCount];
			for (int i = 0; i < cupCount; i++)
			{
				// Makes five prefabs named Trophy1 to Trophy5, with cup numbers 0 to 4.
				main.trophies[i] = Cup(Make.Prefab("Trophy" + (i + 1)), "Trophy" + (i + 1), i).gameObject;
			}
			return main;
		}

		/// <summary>
		/// A cup: its model (a picture stands in for it, its starting material the won look), the
		/// locked look and the sign under it.
		/// </summary>
		static Cup Cup(GameObject go, string name, int number)
		{
			Cup cup = go.AddComponent<Cup>();
			// number is zero-based while the texts are one-based. Cup number 0 shows "Cup 1 won",
			// "Cup 1 locked" and "Win championship 1".
			cup.number = number;
			// The model is a child whose renderer starts on the won picture. The locked picture is
			// only stored for the cup to switch to.
			cup.cupPrefab = Make.Renderer(Make.Obj(name + "Model", go.transform));
			cup.cupPrefab.sharedMaterial = Make.Picture("Cup " + (number + 1) + " won");
			cup.lockedMaterial = Make.Picture("Cup " + (number + 1) + " locked");
			cup.sign = Make.Text(name + "Sign", go.transform, "Win championship " + (number + 1)).gameObject;
			return cup;
		}

		static NationPickPane NationPick(MMControl control)
		{
			NationPickPane pane = Pane<NationPickPane>("NationPickPane", control);
			Transform t = pane.transform;
			pane.chooseCountryLabel = Make.Text("ChooseTeam", t, "Choose your team").gameObject;
			pane.nationName = Make.Text("TeamName", t, "");
			pane.backCS = Make.Button("TeamBack", t, pane, "CancelAction").gameObject;
			pane.nextButton = Make.Button("TeamNext", t, pane, "NextAction").gameObject;

			// The kit picker is tappable on its own, and its label is a child text.
			NationPickUniformVariantPicker kit = Make.Tappable("KitButton", t).AddComponent<NationPickUniformVariantPicker>();
			kit.pane = pane;
			kit.label = Make.Text("KitLabel", kit.transform, "");
			pane.uniformVariantPicker = kit;

			pane.pickingPagesArrowGroup = Make.Obj("PageArrows", t);
			Make.Button("PageUp", pane.pickingPagesArrowGroup.transform, pane, "PageUp");
			Make.Button("PageDown", pane.pickingPagesArrowGroup.transform, pane, "PageDown");

			NationPickPages pages = Make.Obj("NationPages", t).AddComponent<NationPickPages>();
			pane.nationPages = pages;
			// Eight flags make one page, and the same eight pickers serve every page.
			pages.nationPicks = new NationPicker[8];
			for (int i = 0; i < pages.nationPicks.Length; i++)
			{
				string name = "Flag" + (i + 1);
				NationPicker flag = Make.Tappable(name, pages.transform).AddComponent<NationPicker>();
				flag.pane = pane;
				flag.label = Make.Text(name + "Name", flag.transform, "");
				flag.padlock = Make.Text(name + "Padlock", flag.transform, "locked").gameObject;
				flag.selectedMark = Make.Text(name + "Selected", flag.transform, "selected").gameObject;
				pages.nationPicks[i] = flag;
			}
			pane.pageIndicators = Make.Obj("PageIndicators", t);
			// Rounds up. With 20 nations, (20 + 7) / 8 = 3 pages, and 8 nations give 1. No nations
			// gives 0 pages and no indicators.
			int pageCount = (Global.nations.Length + 7) / 8;
			pages.pageIndicators = new GameObject[pageCount];
			for (int i = 0; i < pageCount; i++)
			{
				pages.pageIndicators[i] = Make.Text("Page" + (i + 1), pane.pageIndicators.transform, "Page " + (i + 1) + " of " + pageCount).gameObject;
			}
			return pane;
		}

		static StadiumPickPane StadiumPick(MMControl control)
		{
			StadiumPickPane pane = Pane<StadiumPickPane>("StadiumPickPane", control);
			Transform t = pane.transform;
			pane.stadiumLabel = Make.Text("ChooseStadium", t, "Choose the stadium").gameObject;
			pane.backSS = Make.Button("StadiumBack", t, pane, "CancelAction").gameObject;
			pane.previewPane = Make.Obj("StadiumPreview", t);
			Make.Renderer(pane.previewPane);
			pane.stadiums = new StadiumPickBall[4];
			pane.previewMats = new Material[4];
			for (int i = 0; i < pane.stadiums.Length; i++)
			{
				string name = "Stadium" + (i + 1);
				StadiumPickBall ball = Make.Tappable(name, t).AddComponent<StadiumPickBall>();
				// The four stadiums stand at x -30, -10, 10 and 30.
				ball.transform.localPosition = new Vector3(-30 + 20 * i, 0, 0);
				ball.control = pane;
				// stadiumNum is zero-based, while the names and labels run 1 to 4.
				ball.stadiumNum = i;
				ball.rotSpeed = new Vector3(0, 2, 0);
				Make.Text(name + "Name", ball.transform, "Stadium " + (i + 1));
				ball.padlock = Make.Text(name + "Padlock", ball.transform, "locked").gameObject;
				pane.stadiums[i] = ball;
				// These are plain materials named after the stadium, not pictures, so Screen never
				// prints them.
				pane.previewMats[i] = new Material(name + "Preview");
			}
			return pane;
		}

		static ChallengePane Challenge(MMControl control)
		{
			ChallengePane pane = Pane<ChallengePane>("ChallengePane", control);
			Make.Button("ChallengeBack", pane.transform, pane, "CancelAction");
			ChallengeSwipe swipe = Make.Obj("ChallengeSwipe", pane.transform).AddComponent<ChallengeSwipe>();
			swipe.control = pane;
			pane.challengeSwipe = swipe;
			// modes, names and titles line up by index. Card i gets modes[i], with names[i] as its
			// name prefix and titles[i] as its text.
			LevelMode[] modes = { LevelMode.BallsLimitMode, LevelMode.OnlyTimeMode, LevelMode.BallsAndTimeMode };
			string[] names = { "BallsLimit", "OnlyTime", "BallsAndTime" };
			string[] titles = { "Limited balls", "Limited time", "Limited balls and time" };
			swipe.challengeCards = new ChallengeCard[modes.Length];
			for (int i = 0; i < modes.Length; i++)
			{
				ChallengeCard card = Make.Tappable(names[i] + "Card", swipe.transform).AddComponent<ChallengeCard>();
				card.control = swipe;
				card.levelMode = modes[i];
				card.inside = Make.Text(names[i] + "Title", card.transform, titles[i]).gameObject;
				card.padlock = Make.Text(names[i] + "Padlock", card.transform, "locked").gameObject;
				swipe.challengeCards[i] = card;
			}
			return pane;
		}

		/// <summary>
		/// The next, previous and cancel buttons of a pane, those it has.
		/// </summary>
		static void PaneButtons(MMPane pane, string next, string previous, string cancel)
		{
			// A null name skips that button. Each button made calls the fixed method on the pane
			// itself.
			if (next != null) Make.Button(next, pane.transform, pane, "NextAction");
			if (previous != null) Make.Button(previous, pane.transform, pane, "PreviousAction");
			if (cancel != null) Make.Button(cancel, pane.transform, pane, "CancelAction");
		}

		static void Championship(MMControl control)
		{
			ChampLoadPane load = Pane<ChampLoadPane>("ChampLoadPane", control);
			Make.Text("ChampLoadTitle", load.transform, "Continue your championship?");
			load.teamLabel = Make.Text("ChampLoadTeam", load.transform, "");
			load.phaseLabel = Make.Text("ChampLoadPhase", load.transform, "");
			// Only the load pane has all three buttons. New maps to PreviousAction.
			PaneButtons(load, "ChampContinue", "ChampNew", "ChampLoadBack");
			control.panes.champLoad = load;

			ChampGroupPane group = Pane<ChampGroupPane>("ChampGroupPane", control);
			Make.Text("GroupHeader", group.transform, "Team / Played / Won / Lost / Goal difference");
			// The group table has four rows, each a ChampGroup with five text columns.
			group.rows = new ChampGroup[4];
			for (int i = 0; i < group.rows.Length; i++)
			{
				string name = "Row" + (i + 1);
				ChampGroup row = Make.Obj(name, group.transform).AddComponent<ChampGroup>();
				row.teamName = Make.Text(name + "Team", row.transform, "");
				row.played = Make.Text(name + "Played", row.transform, "");
				row.wins = Make.Text(name + "Wins", row.transform, "");
				row.losses = Make.Text(name + "Losses", row.transform, "");
				row.pointDiff = Make.Text(name + "Difference", row.transform, "");
				group.rows[i] = row;
			}
			PaneButtons(group, "GroupNext", null, "GroupBack");
			control.panes.champGroup = group;

			ChampLadderPane ladder = Pane<ChampLadderPane>("ChampLadderPane", control);
			ladder.phaseLabel = Make.Text("LadderPhase", ladder.transform, "");
			ladder.teamsLabel = Make.Text("LadderTeams", ladder.transform, "");
			PaneButtons(ladder, "LadderNext", null, "LadderBack");
			control.panes.champLadder = ladder;

			ChampPane match = Pane<ChampPane>("ChampPane", control);
			match.phaseLabel = Make.Text("MatchPhase", match.transform, "");
			match.playerLabel = Make.Text("MatchPlayer", match.transform, "");
			match.opponentLabel = Make.Text("MatchOpponent", match.transform, "");
			PaneButtons(match, "MatchPlay", null, "MatchBack");
			control.panes.champPane = match;

			ChampWonPane won = Pane<ChampWonPane>("ChampWonPane", control);
			Make.Text("WonTitle", won.transform, "Champions!");
			won.teamLabel = Make.Text("WonTeam", won.transform, "");
			// The won and eliminated panes have only a next button.
			PaneButtons(won, "WonNext", null, null);
			control.panes.champWon = won;

			ChampEliminatedPane eliminated = Pane<ChampEliminatedPane>("ChampEliminatedPane", control);
			Make.Text("EliminatedTitle", eliminated.transform, "Eliminated");
			eliminated.teamLabel = Make.Text("EliminatedTeam", eliminated.transform, "");
			eliminated.phaseLabel = Make.Text("EliminatedPhase", eliminated.transform, "");
			PaneButtons(eliminated, "EliminatedNext", null, null);
			control.panes.champEliminated = eliminated;
		}

		static GameObject Prompt(string name, string question)
		{
			// Each prompt starts inactive, with its question as a child text.
			GameObject prompt = Make.Inactive(name, null);
			Make.Text(name + "Text", prompt.transform, question);
			return prompt;
		}

		static void Windows(MMControl control)
		{
			WindowManager windows = Make.Obj("WindowManager", null).AddComponent<WindowManager>();
			windows.control = control;
			control.windowManager = windows;
			// The corner buttons go under the main pane's corner group, so they show only while
			// that pane is active.
			Transform corner = control.panes.main.cornerButtons.transform;
			Make.Button("OptionsButton", corner, windows, "ShowOptions");
			Make.Button("CreditsButton", corner, windows, "ShowCredits");
			Make.Button("TutorialButton", corner, windows, "ShowTutorialPrompt");
			Make.Button("FeedbackButton", corner, windows, "Feedback");

			windows.options = Make.Inactive("Options", null);
			Transform options = windows.options.transform;
			// Each option's label is a child of its MMButton, and MMControl keeps the label to
			// update it.
			control.musicLabel = Make.Text("MusicLabel", Make.MMButton("MusicButton", options, control, "MusicAction").transform, "");
			control.soundLabel = Make.Text("SoundLabel", Make.MMButton("SoundButton", options, control, "SoundAction").transform, "");
			control.vibrationLabel = Make.Text("VibrationLabel", Make.MMButton("VibrationButton", options, control, "VibrationAction").transform, "");
			Make.Button("OptionsClose", options, windows, "HideOptions");

			CreditsController credits = Make.Inactive("Credits", null).AddComponent<CreditsController>();
			credits.roller = Make.Tappable("CreditsRoller", credits.transform).AddComponent<CreditsRoller>();
			// endY is passed to CreditsRoller as 60.
			credits.roller.endY = 60f;
			Make.Text("CreditsText", credits.roller.transform, "Game design, code and art: the studio team\nMusic: the studio team\nThanks for playing!");
			Make.Button("CreditsClose", credits.transform, windows, "HideCredits");
			windows.credits = credits;

			windows.shop = ShopWindow.Build();
			// The close button is added under whatever root ShopWindow.Build returns.
			Make.Button("ShopClose", windows.shop.transform, windows, "HideShop");

			UnlockWindow unlock = Make.Inactive("UnlockWindow", null).AddComponent<UnlockWindow>();
			Make.Text("UnlockQuestion", unlock.transform, "Unlock this item?");
			unlock.typeTM = Make.Text("UnlockType", unlock.transform, "");
			unlock.priceTM = Make.Text("UnlockPrice", unlock.transform, "");
			unlock.currencyTM = Make.Text("UnlockCoins", unlock.transform, "");
			// The coins text in the unlock window also gets a CurrencyLabel, like the menu's own
			// coins label.
			unlock.currencyTM.gameObject.AddComponent<CurrencyLabel>();
			// The yes/no group and the not-enough group each have their own button calling Hide.
			unlock.yesno = Make.Obj("UnlockYesNo", unlock.transform);
			Make.Button("UnlockYes", unlock.yesno.transform, unlock, "UnlockAction");
			Make.Button("UnlockNo", unlock.yesno.transform, unlock, "Hide");
			unlock.notEnoughCurrency = Make.Obj("NotEnough", unlock.transform);
			Make.Text("NotEnoughText", unlock.notEnoughCurrency.transform, "Not enough coins");
			Make.Button("NotEnoughClose", unlock.notEnoughCurrency.transform, unlock, "Hide");
			windows.unlockWindow = unlock;

			windows.tutorialPrompt = Prompt("TutorialPrompt", "Play the tutorial again?");
			// Yes goes to MMControl as an MMButton, while No only hides the prompt through
			// WindowManager. The quit prompt below follows the same split.
			Make.MMButton("TutorialYes", windows.tutorialPrompt.transform, control, "TutorialAction");
			Make.Button("TutorialNo", windows.tutorialPrompt.transform, windows, "HideTutorialPrompt");
			windows.quitPrompt = Prompt("QuitPrompt", "Quit the game?");
			Make.MMButton("QuitYes", windows.quitPrompt.transform, control, "QuitAction");
			Make.Button("QuitNo", windows.quitPrompt.transform, windows, "HideQuitPrompt");

			Achievements(corner);
		}

		static void Achievements(Transform corner)
		{
			AchievementsController screen = Make.Inactive("Achievements", null).AddComponent<AchievementsController>();
			// The achievements list reuses the row layout Scenes.Achievement gives the unlock
			// notification, built on its own AchievementRow prefab.
			screen.achievementPrefab = Scenes.Achievement(Make.Prefab("AchievementRow")).gameObject;
			// backgrounds is in the order unlocked, then locked.
			screen.backgrounds = new Material[] { Make.Picture("Unlocked"), Make.Picture("Locked") };
			screen.bars = Make.Tappable("AchievementBars", screen.transform).transform;
			screen.bars.gameObject.AddComponent<AchievementRoller>().control = screen;
			TypeOfAchievement[] types = { TypeOfAchievement.Penalty, TypeOfAchievement.Challenge, TypeOfAchievement.Other };
			screen.icons = new GameObject[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				// Object names come from the enum value, for example "PenaltyAchievements" with
				// the label text "Penalty".
				AchievementButton icon = Make.Tappable(types[i] + "Achievements", screen.transform).AddComponent<AchievementButton>();
				icon.control = screen;
				icon.type = types[i];
				Make.Text(types[i] + "Label", icon.transform, types[i].ToString());
				screen.icons[i] = icon.gameObject;
			}
			// backButtons holds two buttons: one that leaves the screen and one that calls
			// ShowAchievements.
			screen.backButtons = new GameObject[]
			{
				Make.Button("AchievementsBack", screen.transform, screen, "HideAchievements").gameObject,
				Make.Button("AchievementsGroupBack", screen.transform, screen, "ShowAchievements").gameObject
			};
			// The button that opens the screen sits in the main pane's corner group, not inside
			// the screen.
			Make.Button("AchievementsButton", corner, screen, "ShowAchievements");
		}

		static void Trophies(MMControl control)
		{
			control.trophyCabinet = Make.Inactive("TrophyCabinet", null);
			// The swipe area is tappable but lies inside the inactive cabinet, so it takes taps
			// only once the cabinet is shown.
			control.trophySwipe = Make.Tappable("TrophySwipe", control.trophyCabinet.transform).AddComponent<TrophySwipe>();
			control.trophySwipe.control = control;
			control.cups = new Cup[cupCount];
			control.trophySwipe.trophys = new Transform[cupCount];
			for (int i = 0; i < cupCount; i++)
			{
				// The cabinet's cups are plain objects named Cup1 to Cup5, not prefabs. They use
				// the same Cup helper as the main pane's trophies, so both sets show numbered won
				// and locked pictures.
				control.cups[i] = Cup(Make.Obj("Cup" + (i + 1), control.trophySwipe.transform), "Cup" + (i + 1), i);
				control.trophySwipe.trophys[i] = control.cups[i].transform;
			}
			// TrophyBack calls CloseTrophyAction on MMControl.
			Make.Button("TrophyBack", control.trophyCabinet.transform, control, "CloseTrophyAction");
		}
	}
}
