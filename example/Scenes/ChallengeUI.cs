/*
 * Builds the challenge mode's UI prefab and the obstacle and booster prefabs, and stores them on
 * the given Initializator. The UI prefab holds the menu bar, a pause menu that starts inactive, a
 * swipe area, the match texts, the results pane, a shot-result popup that PenaltyUI fills, and two
 * popups that start at zero scale. Every button names a method on SPUIControl or on a popup.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The challenge mode's parts of a stadium: its UI prefab, the obstacle and booster prefabs.
	/// </summary>
	public static class ChallengeUI
	{
		public static void Build(Initializator init)
		{
			GameObject prefab = Make.Prefab("ChallengeUI");
			SPUIControl ui = prefab.AddComponent<SPUIControl>();
			Transform root = prefab.transform;

			ui.menuBar = Make.Obj("MenuBar", root);
			// PauseButton stores no reference. Restart and leave are kept so the control can reach
			// their objects.
			Make.Button("PauseButton", ui.menuBar.transform, ui, "ShowMenuAction");
			ui.restartButton = Make.Button("RestartButton", ui.menuBar.transform, ui, "RestartMatchAction").gameObject;
			ui.backToMenu = Make.Button("BackToMenu", ui.menuBar.transform, ui, "LeaveGameAction").gameObject;

			// The pause menu's restart and leave also close it, so the time scale comes back to 1.
			ui.menu = Make.Inactive("PauseMenu", root);
			Make.Text("PauseTitle", ui.menu.transform, "Paused");
			Make.Button("Resume", ui.menu.transform, ui, "HideMenuAction");
			// These carry two Button components. Both receive the tap's message, so one tap calls
			// HideMenuAction and the second method.
			Also(Make.Button("MenuRestart", ui.menu.transform, ui, "HideMenuAction"), "RestartMatchAction");
			Also(Make.Button("MenuLeave", ui.menu.transform, ui, "HideMenuAction"), "LeaveGameAction");

			ui.swipeCanvas = Make.Tappable("SwipeArea", root);
			// SwipeArea is tappable and carries the SwipeController, which is what Runner.Swipe
			// looks for.
			ui.swipeControl = ui.swipeCanvas.AddComponent<SwipeController>();

			ui.MatchStatus = Make.Obj("MatchStatus", root);
			ui.scoreLeaderboard = Make.Text("Score", ui.MatchStatus.transform, "0");
			ui.timeControl = Make.Text("Time", ui.MatchStatus.transform, "");
			ui.ballsLeftText = Make.Text("BallsLeft", ui.MatchStatus.transform, "");

			ui.matchStatus = Make.Obj("Teams", root).AddComponent<SPMatchStatus>();
			ui.matchStatus.playerName = Make.Text("PlayerName", ui.matchStatus.transform, "");
			ui.matchStatus.opponentName = Make.Text("OpponentName", ui.matchStatus.transform, "");

			ui.resultsPane = ResultPane(root, ui);
			ui.trophy = Make.Obj("Trophy", ui.resultsPane.transform);
			Make.Renderer(ui.trophy);
			// trophyMats is in the order copper, silver, gold, and each is a picture that Screen
			// prints by its words.
			ui.trophyMats = new Material[] { Make.Picture("Copper trophy"), Make.Picture("Silver trophy"), Make.Picture("Gold trophy") };

			GameObject shotResult = Make.Obj("ShotResultPopup", root);
			Make.Renderer(shotResult);
			ui.shotResultPopup = shotResult.AddComponent<ShotResultPopup>();
			PenaltyUI.ShotResults(ui.shotResultPopup);

			ui.popup = Make.Obj("ChallengePopup", root).AddComponent<SPChallengePopup>();
			// At zero scale Runner treats the popup as hidden, so its texts and StartButton are
			// neither printed nor tappable until its scale grows.
			ui.popup.transform.localScale = Vector3.zero;
			ui.popup.title = Make.Text("PopupTitle", ui.popup.transform, "");
			ui.popup.copperGoal = Make.Text("CopperGoal", ui.popup.transform, "");
			ui.popup.silverGoal = Make.Text("SilverGoal", ui.popup.transform, "");
			ui.popup.goldGoal = Make.Text("GoldGoal", ui.popup.transform, "");
			ui.popup.badges = Make.Obj("Badges", ui.popup.transform);
			Make.Button("StartButton", ui.popup.transform, ui.popup, "StartAction");

			ui.powerupPopup = Make.Obj("PowerupPopup", root).AddComponent<SPPowerupPopup>();
			ui.powerupPopup.transform.localScale = Vector3.zero;
			ui.powerupPopup.offerText = Make.Text("OfferText", ui.powerupPopup.transform, "");
			Make.Button("Yes", ui.powerupPopup.transform, ui.powerupPopup, "YesAction");
			Make.Button("No", ui.powerupPopup.transform, ui.powerupPopup, "NoAction");

			ui.adLoaderObj = Make.Inactive("AdLoader", root);
			ui.loadingOverlay = Make.Inactive("LoadingOverlay", root);
			init.uiChallengePrefab = prefab;

			init.shield = Obstacle("Shield", new Vector3(1.6f, 1.6f, 2f));
			init.box = Obstacle("Box", new Vector3(1f, 1f, 2f));
			init.can = Obstacle("Can", new Vector3(0.2f, 0.4f, 2f));
			GameObject booster = Make.Prefab("BoosterPrefab");
			booster.AddComponent<SPBooster>();
			Make.Renderer(booster);
			booster.AddComponent<TextMesh>().text = "x2";
			init.booster = booster.transform;
		}

		/// <summary>
		/// A second generic button on the same object, calling another of the control's methods.
		/// </summary>
		static void Also(Button button, string method)
		{
			// The copy shares the first button's control, so both methods run on the same script.
			Button also = button.gameObject.AddComponent<Button>();
			also.control = button.control;
			also.methodToCall = method;
		}

		/// <summary>
		/// The results: score, trophy, coins, and the next / play again buttons (next needs a child).
		/// </summary>
		static SPResultPane ResultPane(Transform root, SPUIControl ui)
		{
			SPResultPane pane = Make.Obj("ResultPane", root).AddComponent<SPResultPane>();
			Transform t = pane.transform;
			Make.Text("ScoreLabel", t, "Score");
			pane.goalsPlayer = Make.Text("GoalsPlayer", t, "");
			// The score label is found again by name under the pane, because it was made just
			// above without keeping a reference.
			pane.labelsToFadeIn = new GameObject[] { t.Find("ScoreLabel").gameObject, pane.goalsPlayer.gameObject };
			pane.nextChallenge = Make.Button("NextChallenge", t, ui, "NextMatchAction").gameObject;
			// The label is a child of the NextChallenge button, which is the child the summary
			// says next needs.
			Make.Text("NextLabel", pane.nextChallenge.transform, "Next");
			pane.playAgain = Make.Button("PlayAgain", t, ui, "RestartMatchAction").gameObject;
			pane.MPPlayAgain = Make.Button("MPPlayAgain", t, ui, "RestartMatchAction").gameObject;
			pane.result = Make.Renderer(Make.Obj("Result", t));
			pane.resultWinMat = Make.Picture("You win!");
			pane.resultLoseMat = Make.Picture("You lose");
			pane.coinsAward = Make.Obj("CoinsAward", t).AddComponent<CoinsAward>();
			// The coins control and its vault are the same object.
			pane.coinsAward.control = Make.Obj("CoinsVault", pane.coinsAward.transform);
			pane.coinsAward.vault = pane.coinsAward.control.transform;
			pane.coinsAward.points = Make.Text("Coins", pane.coinsAward.transform, "0");
			// The coin is a standalone prefab with a renderer, not a child of the pane.
			pane.coinsAward.coin = Make.Prefab("Coin").transform;
			Make.Renderer(pane.coinsAward.coin.gameObject);
			return pane;
		}

		/// <summary>
		/// A shield, box or can. Its face stands at the goal line and its box reaches forward from
		/// there, so the ball meets it at least a physics step before the Goal trigger behind the line
		/// (a tiny shield's quarter scale still leaves half a metre).
		/// </summary>
		static Transform Obstacle(string name, Vector3 size)
		{
			GameObject prefab = Make.Prefab(name);
			SPShield shield = prefab.AddComponent<SPShield>();
			BoxCollider box = prefab.AddComponent<BoxCollider>();
			box.size = size;
			// Shifting the centre back by half the depth makes the box run from z 0 to -size.z.
			// For the shield that is 0 to -2, and for the can also 0 to -2.
			box.center = new Vector3(0, 0, -size.z / 2);
			shield.shieldPrefab = Make.Obj(name + "Model", prefab.transform);
			shield.mr = Make.Renderer(shield.shieldPrefab);
			// The points popup is a prefab of its own, with a renderer and an empty TextMesh.
			shield.points = Make.Prefab(name + "Points").transform;
			Make.Renderer(shield.points.gameObject);
			shield.points.gameObject.AddComponent<TextMesh>();
			shield.path = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				// The three path points sit at heights 0.6, 1.0 and 1.4, all at z -0.2.
				shield.path[i] = Make.Obj("Path" + i, prefab.transform, new Vector3(0, 0.6f + 0.4f * i, -0.2f)).transform;
			}
			return prefab.transform;
		}
	}
}
