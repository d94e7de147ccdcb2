/*
 * Runs a single-player challenge level in which the player kicks balls at shields. The level
 * controller picks one of two modes: a limited-balls mode or a time-only mode. InitMatch sets up
 * the ball skin and event registration, then calls InitTurn, which reloads the level and resets
 * score, flags and ball and shield counts. StartMatch then sets the UI timer to 60. Each accepted
 * swipe goes through CreateShotInfo and ShotInfoReceived to fire the ball, trigger hits arrive in
 * BallHit, and BallReset either readies the next kick or schedules FinishMatch. FinishMatch runs
 * AdAndResults once per turn, ending in ResultsEtc, which awards trophies, coins, unlocks and
 * achievements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class GameControllerChallenge : GameControllerBase
{
    //Main controllers
    public LevelController levelController;

    //UI controllers
    public SPUIControl ui;

    //Materials for ball skins. Does not depend on what version is used
    public Material[] ballMats;

    /// <summary>
    /// Cleared in InitTurn. While it is true, goals and an empty ball count schedule no
    /// FinishMatch, and FinishMatch itself returns at once.
    /// </summary>
    public bool restartFromUI;

    public bool isPlayerReady;

    #region Info structs

    protected MatchInfo matchInfo;

    #endregion

    #region Match specific variables

    /// <summary>
    /// Sum of all IncreaseScore amounts this turn. In time-only mode it alone decides the trophy.
    /// </summary>
    protected int score;

    /// <summary>
    /// Balls left in the limited modes, counting down per swipe. In time-only mode it starts at 0
    /// and counts shots upward instead.
    /// </summary>
    protected int balls;
    /// <summary>
    /// Goals counted in time-only mode. It is reset only when a turn starts in that mode.
    /// </summary>
    protected int shieldsCompleted;
    /// <summary>
    /// Shields still standing. Each positive IncreaseScore takes one off, and 0 in a limited mode
    /// means the level is won. Time-only mode sets -1, which only ever decreases, so it never reads
    /// as 0.
    /// </summary>
    protected int shields;

    protected ShotInfo lastShotInfo;

    /// <summary>
    /// Set by a gate trigger and cleared on every ball reset. It is read from outside through
    /// GateHit.
    /// </summary>
    protected bool gateHit;

    /// <summary>
    /// Set once results are on their way. It blocks any further FinishMatch until InitTurn clears
    /// it.
    /// </summary>
    protected bool turnEnded;

    protected ShadowController shadowController;

    #endregion

    #region Initialization

    /// <summary>
    /// Needs ballMats to hold at least one material, since the ball always takes the first. The
    /// shadow controller found here is the one ToggleKeeper uses later.
    /// </summary>
    public override void InitMatch(MatchInfo matchInfo)
    {
        base.InitMatch(matchInfo);

        this.matchInfo = matchInfo;
        ui.Init(this.matchInfo);
        shadowController = GetComponentInChildren<ShadowController>();

        resultsMaterial.mainTexture = matchInfo.player.GetUniformTexture();

        ui.restartButton.SetActive(true);

        ball.renderer.material = ballMats[0];

        RegisterForChallengeEvents();

        InitTurn();
    }

    /// <summary>
    /// Prepares a fresh attempt at the same level. RestartMatch calls it too, so every per-turn
    /// value must be reset here rather than in InitMatch.
    /// </summary>
    public virtual void InitTurn()
    {
        levelController.Init();

        matchInfo.Reset();


        ui.restartButton.SetActive(true);
        ui.backToMenu.SetActive(true);

        resultsModels.Disable();

        ui.Reset();

        isReadyForSwipe = false;

        score = 0;

        restartFromUI = false;

        gateHit = false;
        turnEnded = false;

        cams.Reset();
        cams.EnableChallengeCam();

        // In the limited modes, the ball and shield counts come from the level and the balls-left
        // display is shown.
        if (levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.Default)
        {
            shields = levelController.ShieldsInLevel();
            balls = levelController.BallsInLevel();

            ui.SetBallsLeft(balls);
        }
        else if (levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            // Time-only mode has no ball limit: balls counts shots taken and shields is parked at
            // -1.
            balls = 0;
            shields = -1;
            shieldsCompleted = 0;

            ui.HideBallsLeft();
        }

        ui.ShowPopup();
    }

    #endregion

    #region Turn handling

    //Match events
    public virtual void StartMatch(bool isFinal = false)
    {
        Global.adShownThisTime = false;

        // Stopping by name only ends a TimeCount coroutine the UI started with that same string,
        // so a timer from an earlier turn does not run beside the new one.
        ui.StopCoroutine("TimeCount");
        ui.Toggle(true);
        ui.SetupTimer(60);

        if (levelController.keeperEnabled)
        {
            keeper.Reset();
        }

        ui.swipeCanvas.SetActive(true);
    }

    public virtual void RestartMatch()
    {
        InitTurn();

        // Both are stopped by name, which affects only coroutines started with that string and
        // Invoke calls on this component.
        StopCoroutine("ChangeTimescaleToRealtime");
        CancelInvoke("LaunchRandomBall");

        StartMatch();
    }

    public virtual void FinishMatch()
    {
        // Guards against a second results screen when FinishMatch is invoked again after the turn
        // has ended, or during a restart from the UI. The turn ends here, so the two invokes of a
        // last ball that breaks the last shield (BallReset's and BallHit's) give one results.
        if (turnEnded || restartFromUI) return;
        turnEnded = true;
        StartCoroutine(AdAndResults());
    }

    /// <summary>
    /// Waits one frame, then lets the rater decide. If it shows no rating prompt, the ad loader
    /// appears for 0.3 s of scaled time; otherwise adShownThisTime records that something was
    /// shown. Results follow in either case.
    /// </summary>
    IEnumerator AdAndResults()
    {
        yield return null;

        if (!MIVEFEN.Rater.Implementation.RaterManager.Instance.IncreaseCounterAndShowRater())
        {
            bool adClosed = false;
            ui.adLoaderObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);

            ui.adLoaderObj.SetActive(false);
        }
        else
        {
            Global.adShownThisTime = true;
        }

        ResultsEtc();
    }

    void ResultsEtc()
    {
        turnEnded = true;

        isReadyForSwipe = false;
        ui.ShowMatchResults(matchInfo, score);

        // Time-only mode ranks the score against the level's copper, silver and gold thresholds.
        // Reaching copper counts as a win.
        if (levelController.currentLevelMode == LevelMode.OnlyTimeMode)
        {
            if (score >= levelController.currentCopper) //WIN!
            {
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "That was easy");

                // The stored trophy per challenge only goes up: copper is written only when
                // nothing is stored (-1), silver only when below 1, and gold only when below 2.
                int currentTrophy = PlayerPrefs.GetInt("trophy" + Global.matchInfo.challengeNum, -1);

                if (score >= levelController.currentCopper && score < levelController.currentSilver)
                {
                    //Copper
                    ui.ShowTrophy(0);
                    ui.resultsPane.coinsAward.AwardPlayer(5);

                    Global.Currency += 5;

                    if (currentTrophy == -1)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 0);
                    }
                }
                else if (score >= levelController.currentSilver && score < levelController.currentGold)
                {
                    ui.ShowTrophy(1);
                    ui.resultsPane.coinsAward.AwardPlayer(10);

                    Global.Currency += 10;

                    if (currentTrophy < 1)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 1);
                    }
                    //Silver
                }
                else if (score >= levelController.currentGold)
                {
                    ui.ShowTrophy(2);

                    // Gold pays one coin per fifteenth of the gold threshold scored, so reaching
                    // gold exactly pays 15 and scoring more pays more. With gold 3000 the step is
                    // 200, so a score of 3500 gives floor(17.5) = 17 coins.
                    float increment = levelController.currentGold / 15f;
                    int goldCoins = Mathf.FloorToInt(score / increment);

                    Global.Currency += goldCoins;
                    ui.resultsPane.coinsAward.AwardPlayer(goldCoins);

                    if (currentTrophy < 2)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 2);
                    }

                    //Gold
                }

                // The next challenge unlocks only when this level is the highest one unlocked, so
                // replaying an older level unlocks nothing. Nothing unlocks at the last level or
                // at level 32 and above.
                if ((levelController.CurrentLevel == Global.unlockedChallenge) &&
                    (levelController.CurrentLevel < levelController.MaxLevel) && 
                    (levelController.CurrentLevel < 32))
                {
                    Global.unlockedChallenge++;
                    PlayerPrefs.SetInt("unlockedChallenge", Global.unlockedChallenge);
                }

                // These checks are independent, so a score of 6000 unlocks the first three.
                if (score > 1000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "This is only warmup");
                }
                if(score > 2000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "I can do it better");
                }
                if(score > 5000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Impressive skill");
                }
                if(score > 10000)
                {
                    AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Master level");
                }

                ui.ShowNextButton();
                resultsModels.Enable(true);
                ui.resultsPane.result.material = ui.resultsPane.resultWinMat;

                MIVEFEN.Rater.Implementation.SessionInfo.GameWon();
            }
            else
            {
                // Below copper the turn is a loss. The vault replaces the coin award, and the next
                // button and menu bar give way to play-again.
                MIVEFEN.Rater.Implementation.SessionInfo.GameLost();

                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "So many shields");
                ui.resultsPane.coinsAward.SetupVault();

                ui.ShowTrophy(-1);
                ui.HideNextButton();
                resultsModels.Enable(false);
                ui.resultsPane.result.material = ui.resultsPane.resultLoseMat;
                ui.resultsPane.MPPlayAgain.SetActive(true);
                ui.menuBar.SetActive(false);
            }
        }
        else if (levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.Default)
        {
            // The no-trophy state is set first and is replaced only on a win.
            ui.ShowTrophy(-1);
            // Limited modes are won only when every shield is broken. The trophy then depends on
            // the balls still left.
            if (shields == 0)
            {
                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "That was easy");

                // The tier step is a third of the spare balls plus one. With 10 balls and 4
                // shields it is 7/3, which floors to 2 and 4, so 0-1 balls left is copper, 2-3
                // silver and 4 or more gold. With as many balls as shields the step floors to 0,
                // and any win is gold.
                float increment = (levelController.BallsInLevel() - levelController.ShieldsInLevel() + 1)/3f;

                int currentTrophy = PlayerPrefs.GetInt("trophy" + Global.matchInfo.challengeNum, -1);

                if (balls >= 0 && balls < Mathf.FloorToInt(increment))
                {
                    //Copper
                    ui.ShowTrophy(0);

                    ui.resultsPane.coinsAward.AwardPlayer(5);
                    Global.Currency += 5;

                    if (currentTrophy == -1)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 0);
                    }

                }
                else if (balls >= Mathf.FloorToInt(increment) && balls < Mathf.FloorToInt(2 * increment))
                {
                    //Silver
                    ui.ShowTrophy(1);

                    ui.resultsPane.coinsAward.AwardPlayer(10);
                    Global.Currency += 10;

                    if (currentTrophy < 1)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 1);
                    }
                }
                else if (balls >= Mathf.FloorToInt(2 * increment))
                {
                    //Gold
                    ui.ShowTrophy(2);

                    ui.resultsPane.coinsAward.AwardPlayer(15);
                    Global.Currency += 15;

                    if (currentTrophy < 2)
                    {
                        PlayerPrefs.SetInt("trophy" + Global.matchInfo.challengeNum, 2);
                    }
                }

                if ((levelController.CurrentLevel == Global.unlockedChallenge) &&
                    (levelController.CurrentLevel < levelController.MaxLevel) && 
                    (levelController.CurrentLevel < 32))
                {
                    Global.unlockedChallenge++;
                    PlayerPrefs.SetInt("unlockedChallenge", Global.unlockedChallenge);
                }

                ui.ShowNextButton();
                resultsModels.Enable(true);
                ui.resultsPane.result.material = ui.resultsPane.resultWinMat;

                MIVEFEN.Rater.Implementation.SessionInfo.GameWon();
            }
            else
            {
                // A shield still standing means a loss, shown the same way as a time-only loss.
                MIVEFEN.Rater.Implementation.SessionInfo.GameLost();

                AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "So many shields");
                ui.resultsPane.coinsAward.SetupVault();

                ui.HideNextButton();
                resultsModels.Enable(false);
                ui.resultsPane.result.material = ui.resultsPane.resultLoseMat;
                ui.resultsPane.MPPlayAgain.SetActive(true);
                ui.menuBar.SetActive(false);
            }
        }

        // Checked after every result, won or lost, against the unlock count as it stands after any
        // increment above.
        if (Global.unlockedChallenge == 11)
        {
            AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Balls of fury");
        }
        else if (Global.unlockedChallenge == 22)
        {
            AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Hurry up!");
        }
        else if (Global.unlockedChallenge == 33)
        {
            AchievementsController.UnlockAchievement(TypeOfAchievement.Challenge, "Great success!");
        }

        cams.EnableMatchResultsCam();
    }

    //Match results etc
    public void Reset()
    {
        // BallReset is deferred through Invoke rather than called directly, so it runs on a later
        // update, and the CancelInvoke inside BallReset can merge it with other pending resets.
        Invoke("BallReset", 0);
        if (levelController.keeperEnabled)
        {
            keeper.Reset();
        }
    }

    /// <summary>
    /// Keeper saves, misses and gate hits reset the ball after a 1 s pause; a goal resets it at
    /// once.
    /// </summary>
    public override void BallHit(GameTrigger.Type type)
    {
        if (type == GameTrigger.Type.Keeper || type == GameTrigger.Type.Miss)
        {
            Invoke("BallReset", 1f);
            if (levelController.keeperEnabled)
            {
                keeper.Reset();
            }
        }
        else if ((type == GameTrigger.Type.Goal))
        {
            if (levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.Default)
            {
                BallReset();

                // Shields fall only in IncreaseScore, so if the last one is down by this goal the
                // level ends a second later. BallReset just above has already left swipes off at 0
                // shields.
                if (shields == 0 && !restartFromUI)
                {
                    Invoke("FinishMatch", 1f);
                }
            }
            else if (levelController.currentLevelMode == LevelMode.OnlyTimeMode)
            {
                // In time-only mode a goal is counted in shieldsCompleted and the ball returns at
                // once.
                shieldsCompleted++;
                BallReset();
            }

            if (levelController.keeperEnabled)
            {
                keeper.Reset();
            }
        }
        else if ((type == GameTrigger.Type.Gate))
        {
            gateHit = true;
            Invoke("BallReset", 1f);
            if (levelController.keeperEnabled)
            {
                keeper.Reset();
            }
        }
    }

    /// <summary>
    /// Cancelling first means that when several triggers each scheduled a reset, such as a gate hit
    /// followed by a miss, whichever runs first drops the rest.
    /// </summary>
    protected virtual void BallReset()
    {
        CancelInvoke("BallReset");
        // Out of balls in a limited mode: the ball is parked and swipes are shut off, and the turn
        // ends unless a powerup is offered.
        if (balls == 0 &&
            (levelController.currentLevelMode == LevelMode.BallsAndTimeMode ||
            levelController.currentLevelMode == LevelMode.Default))
        {
            ball.Reset();
            gateHit = false;
            isReadyForSwipe = false;

            // With 100 or more currency and shields still up, the powerup popup is offered instead
            // of scheduling the results.
            if (Global.Currency >= 100 && shields != 0 && !restartFromUI)
            {
                ui.ShowPowerupPopup(0);
            }
            else if(!restartFromUI)
            {
                Invoke("FinishMatch", 1f);
            }
        }
        else
        {
            if (levelController.keeperEnabled)
            {
                keeper.Reset();
            }
            ball.Reset();
            gateHit = false;

            // After the last shield falls in a limited mode, swipes stay off while the FinishMatch
            // scheduled by BallHit is pending.
            if (shields == 0 && (levelController.currentLevelMode == LevelMode.BallsAndTimeMode ||
                levelController.currentLevelMode == LevelMode.Default))
            {
                isReadyForSwipe = false;
            }
            else
            {
                isReadyForSwipe = true;
            }
        }
    }

    public virtual void LeaveMatch()
    {
        Application.LoadLevel("Loader");
    }
    #endregion

    #region Match logic

    public override bool SwipeStarted()
    {
        return isReadyForSwipe;
    }

    /// <summary>
    /// Swipes are accepted only while isReadyForSwipe is set, and the flag is cleared before
    /// launching. One swipe therefore fires at most one ball until BallReset sets the flag again.
    /// </summary>
    public override void Swipe(Vector2 swipeVector, float swipeTime)
    {
        if (isReadyForSwipe)
        {
            isReadyForSwipe = false;
            if (levelController.currentLevelMode == LevelMode.BallsAndTimeMode || levelController.currentLevelMode == LevelMode.Default)
            {
                balls--;
                ui.SetBallsLeft(balls);
            }
            else if (levelController.currentLevelMode == LevelMode.OnlyTimeMode)
            {
                // Time-only mode counts shots upward instead of down.
                balls++;
            }
            LaunchBall(swipeVector, swipeTime);
        }
        else
        {
            SwipeCancelled();
        }
    }

    public override void SwipeCancelled()
    {
    }

    public void LaunchBall(Vector2 launchVector, float launchTime)
    {
        lastShotInfo = CreateShotInfo(launchVector, launchTime);
        ShotInfoReceived(lastShotInfo);
    }

    protected ShotInfo CreateShotInfo(Vector2 launchVector, float launchTime)
    {
        return CreateShotInfo(launchVector.x, launchVector.y, launchTime);
    }

    /// <summary>
    /// Builds the kick force from a swipe. The swipe's horizontal share sets a side part of up to
    /// 150. Height grows with upward length past 70 and caps at 0.6 x 170 = 102, and forward
    /// distance is fixed at 300. The direction is normalized and scaled by the time factor, then by
    /// 220. For example, a straight swipe (0, 170) in 0.6 s gives (0, 60, 300) normalized, a factor
    /// of 1.25 and a force of 275.
    /// </summary>
    protected ShotInfo CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime)
    {
        float sideMod = 150;
        float length = Mathf.Sqrt(launchVectorX * launchVectorX + launchVectorY * launchVectorY);
        float side = (launchVectorX / length) * sideMod;
        float heightMod = 0.6f;
        float height = heightMod * Mathf.Clamp(launchVectorY - 70, 0, 170);
        float distance = 300;

        Vector3 forceVector = new Vector3(side, height, distance);
        forceVector = forceVector / forceVector.magnitude;
        // The time factor drops by 1/2.4 per second, so shorter swipes kick harder: it is 1.5 at 0
        // s, 1 at 1.2 s and 0 at 3.6 s.
        float timeMod = 1.5f - (launchTime / 2.4f);
        forceVector *= (timeMod);

        float shotSpeed = 220;
        forceVector *= shotSpeed;

        return (new ShotInfo(forceVector));
    }

    /// <summary>
    /// Stores the shot and fires it on a later update through Invoke, where ShootAfterDelay reads
    /// it back from lastShotInfo.
    /// </summary>
    public virtual void ShotInfoReceived(ShotInfo si)
    {
        lastShotInfo = si;

        Invoke("ShootAfterDelay", 0);
        isReadyForSwipe = false;
    }

    protected virtual void ShootAfterDelay()
    {
        ball.Fire(lastShotInfo);
        audioControl.PlayKick();

        if (levelController.keeperEnabled)
        {
            LaunchRandomKeeper();
        }
    }

    /// <summary>
    /// Picks a random keeper target, mirrored on x. It covers the same ranges the penalty
    /// controller clamps a keeper swipe to: x within ±250/300 and y from -60/250 to 240/250.
    /// </summary>
    public void LaunchRandomKeeper()
    {
        float keeperPosX = -(UnityEngine.Random.value * 500 - 250) / 300f;
        float keeperPosY = (UnityEngine.Random.value * 300 - 60) / 250f;
        keeper.MoveToShotPosition(keeperPosX, keeperPosY);
    }

    /// <summary>
    /// Any positive amount counts as exactly one broken shield, whatever its size. Zero or negative
    /// amounts change only the score.
    /// </summary>
    public void IncreaseScore(int amount)
    {
        if (amount > 0)
        {
            shields--;
        }

        score += amount;
        ui.SetScore(score);
    }

    /// <summary>
    /// Adds balls and refreshes the display, then calls SetupTimer with no argument so that it uses
    /// its default.
    /// </summary>
    public void AddBalls(int amount)
    {
        balls += amount;
        ui.SetBallsLeft(balls);
        ui.SetupTimer();
    }

    /// <summary>
    /// Plays the tie-breaker popup and sets the UI timer to 15.
    /// </summary>
    public void AddTime(int seconds)
    {
        ui.shotResultPopup.Play(ShotResult.TieBreaker, false);
        ui.SetupTimer(15);
    }

    public int Score
    {
        get { return score; }
    }

    public bool GateHit
    {
        get { return gateHit; }
    }
    #endregion

    #region Other

    /// <summary>
    /// Needs InitMatch to have run first, since that is where the shadow controller is looked up.
    /// </summary>
    public virtual void ToggleKeeper(bool enable)
    {
        keeper.gameObject.SetActive(enable);
        shadowController.ToggleShadowFor(keeper.hips, enable);
    }

    void OnDestroy()
    {
        UnregisterFromMultiEvents();
    }

    public virtual bool IsMp()
    {
        return false;
    }

    /// <summary>
    /// Escape opens the menu only while neither the rater window nor its thanks window is showing.
    /// </summary>
    void Update()
    {
        if ((Input.GetKeyDown(KeyCode.Escape)) && !MIVEFEN.Rater.Standard.StandardRaterBase<MIVEFEN.Rater.Implementation.RaterManager>.Instance.raterWindow.activeSelf && !MIVEFEN.Rater.Standard.StandardRaterBase<MIVEFEN.Rater.Implementation.RaterManager>.Instance.thanksWindow.activeSelf)
        {
            ui.ShowMenuAction();
        }
    }

    #endregion
}
