/*
 * Runs the HUD and menus of a single-player challenge match for GameControllerChallenge. It
 * toggles the match status, swipe canvas and result pane, and shows score, balls left and a
 * countdown. It handles the menu actions: pause, restart, leave and moving to the next challenge,
 * which may load another stadium scene. It also shows the challenge intro popup and the powerup
 * popup. The timeControl label is the countdown's shared state: SetupTimer writes it, TimeCount
 * parses it as its start value, and SetupTimer() reads it back to restart the count.
 */
using UnityEngine;
using System.Collections;
using MoPub;

public class SPUIControl : MonoBehaviour
{
    // sp container
    public GameControllerChallenge control;
    public LevelController levelController;
    private int seconds;
    public GameObject trophy;

    public GameObject loadingOverlay;
    public GameObject menu;
    public GameObject menuBar;
    public GameObject swipeCanvas, MatchStatus;

    public Material[] trophyMats;

    // match status
    public TextMesh scoreLeaderboard, timeControl;


    // swipe power labels
    public TextMesh ballsLeftText;

    // script
    public SwipeController swipeControl;
    public SPMatchStatus matchStatus;
   
    public SPResultPane resultsPane;

    public ShotResultPopup shotResultPopup;
    public Material[] fontTime;
    public GameObject restartButton, backToMenu;

    public SPChallengePopup popup;

    public SPPowerupPopup powerupPopup;

    // ad
    public GameObject adLoaderObj;

    public void Init(MatchInfo matchInfo)
    {
        matchStatus.SetNations(matchInfo.player, matchInfo.opponent);
        // Match status stays hidden until Toggle(true) shows it.
        matchStatus.gameObject.SetActive(false);
        //Challenge Mode
        resultsPane.nextChallenge.gameObject.SetActive(true);
        resultsPane.MPPlayAgain.gameObject.SetActive(false);
        restartButton.SetActive(true);
    }

    public void ShowMatchResults(MatchInfo matchInfo, int score)
    {
        Toggle(false);
        // MatchStatus (GameObject) and matchStatus (SPMatchStatus) are separate fields; Toggle
        // switches both.
        MatchStatus.SetActive(false); 
        resultsPane.ShowResults(matchInfo, score);
    }

    public void Toggle(bool on)
    {
        matchStatus.gameObject.SetActive(on);
         swipeCanvas.SetActive(on);
         MatchStatus.SetActive(on);
    }


	public void SetupTimer()
	{
		// Restarts from the number now shown; the empty text left by untimed modes makes this a
		// no-op, and non-numeric text would make int.Parse throw.
		if(timeControl.text != string.Empty)
		{
			SetupTimer(int.Parse(timeControl.text));
		}
	}

    public void SetupTimer(int second)
    {
        // Stopping first keeps two countdowns from writing the same label.
        StopCoroutine("TimeCount");

        seconds = second;

        if(control.levelController.currentLevelMode == LevelMode.BallsAndTimeMode ||
           control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {

            // The label must be written before TimeCount starts, because TimeCount parses it to
            // get its start value.
            SetTimer(seconds);

            scoreLeaderboard.text = control.Score.ToString();


            StartCoroutine( "TimeCount" );
        }
        else
        {
            // Untimed modes clear the label, which also turns SetupTimer() into a no-op.
            timeControl.text = string.Empty;
        }

    }

    public void Reset()
    {
        resultsPane.gameObject.SetActive( false );
        scoreLeaderboard.text = "0";
        StopCoroutine("TimeCount");
        Toggle(false);
    }


    public void ToggleLoading( bool on )
    {
        loadingOverlay.SetActive( on );
    }


    public void SetScore(int amount)
    {
        scoreLeaderboard.text = amount.ToString();
    }


    // callbacks

    private void QuitToMainAction()
    {
        control.LeaveMatch();
    }

    public void ShowMenuAction()
    {
        menu.SetActive(true);

		// WaitForSeconds runs on scaled time, so a timeScale of 0 also freezes TimeCount while the
		// menu is open.
		Time.timeScale = 0f;
        control.isReadyForSwipe = false;
    }
    public void HideMenuAction()
    {
        menu.SetActive(false);

        Time.timeScale = 1f;
        control.isReadyForSwipe = true;

	}

    private void RestartMatchAction()
    {
        StopCoroutine("TimeCount");
        // Cancels a pending FinishMatch on the controller so a scheduled end does not fire into
        // the restarted match.
        control.CancelInvoke("FinishMatch");

        control.restartFromUI = true;

        control.ball.Reset();
        control.RestartMatch();
    }

    private void NextMatchAction()
    {
        // If the next challenge has a different mode, another stadium scene is loaded. The same
        // mode restarts in this scene. After the last challenge (32) there is no next one to read.
        if(Global.matchInfo.challengeNum + 1 > 32 || levelController.currentLevelMode != LevelController.Levels[Global.matchInfo.challengeNum + 1].levelMode)
        {
            if(Global.matchInfo.challengeNum + 1 > 32)
            {
                QuitToMainAction();
            }
            else
            {
                // For example challenge 5 becomes 6, and Levels[6].levelMode picks the stadium.
                Global.matchInfo.challengeNum++;

                int challengeIter = Global.matchInfo.challengeNum;
                // BallsLimitMode loads "Stadium03", OnlyTimeMode "Stadium01" and BallsAndTimeMode
                // "Stadium02"; any other mode keeps the previous stadiumNum.
                if(LevelController.Levels[challengeIter].levelMode == LevelMode.BallsLimitMode)
                    Global.matchInfo.stadiumNum = 2;
                else if(LevelController.Levels[challengeIter].levelMode == LevelMode.OnlyTimeMode)
                    Global.matchInfo.stadiumNum = 0;
                else if(LevelController.Levels[challengeIter].levelMode == LevelMode.BallsAndTimeMode)
                    Global.matchInfo.stadiumNum = 1;

                Application.LoadLevel(string.Format("Stadium{0:00}", Global.matchInfo.stadiumNum + 1));
            }

        }
        else
        {
            if(Global.matchInfo.challengeNum + 1 > 32)
            {
                QuitToMainAction();
            }
            else
            {
                Global.matchInfo.challengeNum++;
                // The next challenge has the same mode, so the current scene is reused.
                control.RestartMatch();
            }
        }
    }

    private void LeaveGameAction()
    {
        control.LeaveMatch();
    }
	

    public void SetTimer(int second)
    {
        // "{0:00}" pads to two digits, so 7 shows "07" and 120 stays "120".
        timeControl.text = string.Format("{0:00}",second);
    }

    public IEnumerator TimeCount()
    {

        if(control.levelController.currentLevelMode == LevelMode.BallsAndTimeMode ||
           control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            // With the label at "30" the loop shows 30 down to 01, one per second, and exits once
            // second reaches 0 after the last wait.
            int second = int.Parse(timeControl.text);

            while (second > 0)
            {
                SetTimer(second--);

                yield return new WaitForSeconds(1f);
            }

            // A player below the copper score who has at least 100 currency is offered powerup
            // type 1 in place of ending the match.
            if(control.Score < control.levelController.currentCopper && Global.Currency >= 100)
            {
                ShowPowerupPopup(1);
            }
            else
            {
                control.FinishMatch();
            }
        }
    }

    public void SetBallsLeft(int amount)
    {
        ballsLeftText.text = "Balls left: " + amount.ToString();
    }

    public void HideBallsLeft()
    {
        ballsLeftText.text = string.Empty;
    }

    public void HideNextButton()
    {
        resultsPane.nextChallenge.SetActive(false);
        resultsPane.MPPlayAgain.SetActive(false);
    }

    public void ShowNextButton()
    {
        menuBar.SetActive(true);

        // The first child's parent is nextChallenge itself, so nextChallenge is what gets
        // activated; this throws if nextChallenge has no children.
        GameObject next = resultsPane.nextChallenge.transform.GetChild(0).gameObject;
        next.transform.parent.gameObject.SetActive(true);
    }

    public void ShowTrophy(int medal)
    {
        trophy.SetActive(true);
        // Medals 0 to 2 index trophyMats, so it needs three entries; any other value hides the
        // trophy.
        if(medal == 0) // Bronze
        {
            trophy.renderer.material = trophyMats[0];
        }
        else if(medal == 1) // Silver
        {
            trophy.renderer.material = trophyMats[1];
        }
        else if(medal == 2) // Gold
        {
            trophy.renderer.material = trophyMats[2];
        }
        else
        {
            trophy.SetActive(false);
        }
    }

    public void ShowPopup()
    {
        CancelInvoke("TimeCount");

        popup.gameObject.SetActive(true);
        menuBar.SetActive(false);
        iTween.ScaleTo(popup.gameObject, iTween.Hash(
            "scale",    new Vector3(2.5f, 1.5f, 1f),
            "time",     0.5f,
            "easetype", iTween.EaseType.linear
            ) );

        if(levelController.currentLevelMode == LevelMode.BallsLimitMode ||
           levelController.currentLevelMode == LevelMode.BallsAndTimeMode)
        {
            popup.SetTitle("balls limit", levelController.LevelNumber);
            popup.HideBadges();
            // For example 20 balls and 5 shields give iter 16/3 = 5.33, so the bias values are 0,
            // 4, 5, 9, 10 and 15, three consecutive pairs of limits.
            var iter = (levelController.BallsInLevel() - levelController.ShieldsInLevel() + 1) / 3f;
            popup.SetBias(
                0,
                Mathf.FloorToInt(iter - 1),
                Mathf.FloorToInt(iter),
                Mathf.FloorToInt(2 * iter - 1),
                Mathf.FloorToInt(2 * iter),
                Mathf.FloorToInt(3 * iter - 1)
            );
        }
        else if(levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            popup.SetTitle("time limit", levelController.LevelNumber);

            popup.ShowBadges();
            // Time mode passes the level's three score thresholds as they are.
            popup.SetBias( levelController.currentCopper, levelController.currentSilver, levelController.currentGold );
        }

    }
    public void HidePopup()
    {
        CancelInvoke("TimeCount");
        iTween.ScaleTo(popup.gameObject, iTween.Hash(
            "scale",    Vector3.zero,
            "time",     0.5f,
            "easetype", iTween.EaseType.linear
        ) );
        menuBar.SetActive(true);

        // The match starts while the popup is still shrinking.
        control.StartMatch(true);
    }

    public void ShowPowerupPopup(int purchaseType)
    {
        // Stopping the countdown keeps it from finishing the match behind the popup.
        StopCoroutine("TimeCount");

        menuBar.SetActive(false);

            powerupPopup.ShowPurchaseType(purchaseType);

        iTween.ScaleTo(powerupPopup.gameObject, iTween.Hash(
            "scale",    Vector3.one,
            "time",     0.5f,
            "easetype", iTween.EaseType.linear
        ) );
    }
}
