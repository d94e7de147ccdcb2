/*
 * Builds the penalty match's UI as one prefab whose UIControl gets a reference to every child it
 * drives, each created and assigned in a single step. The pause menu's buttons, the results pane's
 * buttons and the swap button reach UIControl through Make.MenuButton, which takes the method to
 * call as a string. The order of steps matters: UIControl is added first because Results parents
 * the pane under its transform, and each component is assigned before its own texts are parented
 * to it. ShotResults fills the popup's pictures, and Labelled and ClosesMenu decorate the buttons
 * that Make.MenuButton returns.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The penalty UI prefab (Initializator.uiPenaltyPrefab): the ball row, the slider between
	/// turns, the results pane, the shot result popup, the swipe area, the pause menu and its
	/// button, training's swap button and the overlays.
	/// </summary>
	public static class PenaltyUI
	{
		/// <summary>
		/// Returns the finished prefab with every UIControl field that this method sets already
		/// filled in.
		/// </summary>
		public static GameObject Build()
		{
			GameObject prefab = Make.Prefab("PenaltyUI");
			Transform root = prefab.transform;
			UIControl ui = prefab.AddComponent<UIControl>();

			// The MatchStatus component is stored first, because the four texts below are parented
			// to its transform.
			ui.matchStatus = Make.Obj("MatchStatus", root).AddComponent<MatchStatus>();
			ui.matchStatus.playerName = Make.Text("PlayerName", ui.matchStatus.transform, "");
			ui.matchStatus.playerBalls = Make.Text("PlayerBalls", ui.matchStatus.transform, "");
			ui.matchStatus.opponentName = Make.Text("OpponentName", ui.matchStatus.transform, "");
			ui.matchStatus.opponentBalls = Make.Text("OpponentBalls", ui.matchStatus.transform, "");

			ui.slider = Make.Obj("OverlaySlider", root).AddComponent<OverlaySlider>();
			// The slider child sits 5 units along x from its OverlaySlider, and the message text
			// is its child, so the text moves with it.
			ui.slider.slider = Make.Obj("Slider", ui.slider.transform, new Vector3(5, 0, 0));
			ui.slider.messageTM = Make.Text("SliderMessage", ui.slider.slider.transform, "");

			ui.resultsPane = Results(ui);

			GameObject popup = Make.Obj("ShotResultPopup", root);
			// The popup's renderer exists but starts disabled, so nothing of the popup shows until
			// something enables it.
			Make.Renderer(popup).enabled = false;
			ui.shotResultPopup = popup.AddComponent<ShotResultPopup>();
			ShotResults(ui.shotResultPopup);

			// A single object serves as both the swipe controller's host and swipeCanvas, so
			// switching swipeCanvas on or off also switches the controller's object.
			GameObject swipeArea = Make.Tappable("SwipeArea", root);
			ui.swipeControl = swipeArea.AddComponent<SwipeController>();
			ui.swipeCanvas = swipeArea;

			GameObject timer = Make.Inactive("TimeoutTimer", root);
			ui.timeoutTimer = timer.AddComponent<TimeoutTimer>();
			ui.timeoutTimer.timerTM = Make.Text("TimeoutCount", timer.transform, "");

			ui.menu = Make.Inactive("PauseMenu", root);
			Make.Text("PauseTitle", ui.menu.transform, "Paused");
			// Resume only calls HideMenuAction, while Restart and Quit get a second MenuButton
			// from ClosesMenu that calls it as well.
			Labelled(Make.MenuButton("ResumeButton", ui.menu.transform, ui, "HideMenuAction"), "Resume");
			ClosesMenu(Labelled(Make.MenuButton("RestartButton", ui.menu.transform, ui, "RestartMatchAction"), "Restart"), ui);
			ClosesMenu(Labelled(Make.MenuButton("QuitButton", ui.menu.transform, ui, "QuitToMainAction"), "Quit"), ui);
			// The pause and swap buttons hang from the root, not from the menu, so the menu
			// object's active state does not affect them.
			ui.menuButton = Labelled(Make.MenuButton("PauseButton", root, ui, "ShowMenuAction"), "Pause");
			ui.trainingSwap = Labelled(Make.MenuButton("SwapButton", root, ui, "SwapSidesAction"), "Swap sides");

			ui.adLoaderObj = Make.Inactive("AdLoader", root);
			Make.Text("AdLoaderText", ui.adLoaderObj.transform, "Loading...");
			ui.loadingOverlay = Make.Inactive("LoadingOverlay", root);
			Make.Text("LoadingText", ui.loadingOverlay.transform, "Loading...");
			return prefab;
		}

		/// <summary>
		/// Rounds, goals, saves and misses of both sides, the result, and play again or back.
		/// </summary>
		static ResultsPane Results(UIControl ui)
		{
			// Since UIControl sits on the prefab itself, ui.transform is the same root that Build
			// uses.
			GameObject paneObject = Make.Inactive("ResultsPane", ui.transform);
			Transform pane = paneObject.transform;
			ResultsPane results = paneObject.AddComponent<ResultsPane>();
			results.topBar = Make.Obj("TopBar", pane);
			results.bottomBar = Make.Obj("BottomBar", pane);
			results.underlay = Make.Obj("Underlay", pane);
			results.outOfScreenX = 10;
			results.bottomBarY = -1;
			results.underlayScaleY = 1;
			results.result = Make.Renderer(Make.Obj("Result", pane));
			results.resultWinMat = Make.Picture("You win!");
			results.resultLoseMat = Make.Picture("You lose");
			results.tryAgain = Make.Text("TryAgain", pane, "Try again!").gameObject;
			results.rounds = Make.Text("Rounds", pane, "");
			results.goalsPlayer = Make.Text("GoalsPlayer", pane, "");
			results.goalsOpponent = Make.Text("GoalsOpponent", pane, "");
			results.savesPlayer = Make.Text("SavesPlayer", pane, "");
			results.savesOpponent = Make.Text("SavesOpponent", pane, "");
			results.missesPlayer = Make.Text("MissesPlayer", pane, "");
			results.missesOpponent = Make.Text("MissesOpponent", pane, "");
			// The order here is each row's label followed by its value texts: rounds, then goals,
			// saves and misses for the player and then the opponent.
			results.labelsToFadeIn = new GameObject[]
			{
				Make.Text("RoundsLabel", pane, "Rounds").gameObject, results.rounds.gameObject,
				Make.Text("GoalsLabel", pane, "Goals").gameObject, results.goalsPlayer.gameObject, results.goalsOpponent.gameObject,
				Make.Text("SavesLabel", pane, "Saves").gameObject, results.savesPlayer.gameObject, results.savesOpponent.gameObject,
				Make.Text("MissesLabel", pane, "Misses").gameObject, results.missesPlayer.gameObject, results.missesOpponent.gameObject
			};
			// These call the same actions as the pause menu's Restart and Quit, but without the
			// extra HideMenuAction.
			results.playAgain = Labelled(Make.MenuButton("PlayAgain", pane, ui, "RestartMatchAction"), "Play again");
			results.backToMenu = Labelled(Make.MenuButton("BackToMenu", pane, ui, "QuitToMainAction"), "Back to menu");

			results.coinsAward = Make.Obj("CoinsAward", pane).AddComponent<CoinsAward>();
			results.coinsAward.control = Make.Obj("CoinsCounter", results.coinsAward.transform);
			results.coinsAward.points = Make.Text("CoinsPoints", results.coinsAward.control.transform, "");
			results.coinsAward.vault = Make.Obj("Vault", results.coinsAward.transform, new Vector3(-2, 5, 0)).transform;
			// The coin is a separate object from Make.Prefab and is not placed under the pane, so
			// coinsAward.coin refers to its transform alone.
			GameObject coin = Make.Prefab("Coin");
			Make.Renderer(coin);
			results.coinsAward.coin = coin.transform;
			return results;
		}

		/// <summary>
		/// The shot result's pictures, for the shooter and for the keeper.
		/// </summary>
		public static void ShotResults(ShotResultPopup popup)
		{
			// The shooter and the keeper each get their own goal, save and miss pictures, and the
			// try again and tie breaker pictures are shared by both.
			popup.shooterGoalMat = Make.Picture("Goal!");
			popup.shooterSaveMat = Make.Picture("Saved");
			popup.shooterMissMat = Make.Picture("Missed");
			popup.keeperGoalMat = Make.Picture("Goal conceded");
			popup.keeperSaveMat = Make.Picture("Great save!");
			popup.keeperMissMat = Make.Picture("Off target");
			popup.tryAgainMat = Make.Picture("Try again");
			popup.tieBreakerMat = Make.Picture("Tie breaker!");
		}

		/// <summary>
		/// The pause menu's other buttons close it too, so time runs again after them.
		/// </summary>
		static void ClosesMenu(GameObject button, UIControl ui)
		{
			// This second MenuButton is added to the same object as the one Make.MenuButton
			// created, so a single press can reach both methods.
			MenuButton close = button.AddComponent<MenuButton>();
			close.control = ui;
			close.methodToCall = "HideMenuAction";
		}

		/// <summary>
		/// A button with its caption on it.
		/// </summary>
		static GameObject Labelled(MenuButton button, string caption)
		{
			// The caption's TextMesh is added to the button's own object, and returning the
			// GameObject lets the result go to ClosesMenu or into GameObject fields.
			button.gameObject.AddComponent<TextMesh>().text = caption;
			return button.gameObject;
		}
	}
}
