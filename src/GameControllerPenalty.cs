/*
 * Runs a penalty shootout in which the player and a computer opponent take turns as shooter and
 * keeper. Start flips a coin for the first role, then StartMatch, StartRound and StartTurn set up
 * each kick. A swipe launches the ball or the keeper, while the computer side acts through
 * LaunchRandomBall and LaunchRandomKeeper. Ball triggers set shotResult through BallHit,
 * TurnResult tallies it, and after delays of 0.7 s and 0.5 s FinishTurn swaps roles. Two turns
 * make a round, and after roundNum rounds the match ends unless tied, in which case extra rounds
 * follow, before ShowAdAndResults shows results and pays championship coins.
 */
using System.Collections;
using MIVEFEN.Rater.Implementation;
using UnityEngine;
using Random = System.Random;

public class GameControllerPenalty : GameControllerBase
{
    #region Normal vars

    public Shooter shooter;
    public Uniforms uniforms;

    /// <summary>
    /// The player's role this turn. initialRole keeps the coin-flip result.
    /// </summary>
    protected GameRole currentRole;
    protected GameRole initialRole;
    /// <summary>
    /// Turn index within a round. StartRound sets it to 0, and the turn scored while it is 1 is the
    /// round's last.
    /// </summary>
    protected int currentTurn;

    /// <summary>
    /// Outcome of the current kick. It starts as InProgress each turn and changes only as the
    /// trigger handlers allow.
    /// </summary>
    protected ShotResult shotResult;

    protected ShotInfo lastShotInfo;

    protected MatchInfo matchInfo;

    /// <summary>
    /// Set by TurnResult. While it is set, BallHit ignores all triggers.
    /// </summary>
    protected bool turnEnded;
    protected bool isLastRound;
    protected bool isLastTurn;

    protected bool playerTurnToShoot;

    public VariableEnvElement envElement;

    #endregion

    #region UI vars

    public UIControl ui;

    #endregion

    #region Timescale vars

    protected TimescaleInterpolator timescaleInterpolator;

    #endregion

    /// <summary>
    /// Regular rounds per match. A tie after them plays extra rounds one at a time.
    /// </summary>
    protected int roundNum = 5;

    /// <summary>
    /// Timescale to give back on Resume. Pause writes it.
    /// </summary>
    private float savedTimescale = 1;


    #region Initialization

    /// <summary>
    /// Stores the match info before base init, builds uniforms, cameras and the timescale
    /// interpolator, and resets match state. The coin flip itself happens in Start and in
    /// RestartMatch.
    /// </summary>
    public virtual void Init(MatchInfo matchInfo)
    {
        this.matchInfo = matchInfo;
        base.InitMatch(matchInfo);
        ui.Init(matchInfo);
        InitUniforms();
        cams.Reset();
        InitTimescaleInterpolator();
        InitMatch();
        RegisterForChallengeEvents();
    }

    void OnDestroy()
    {
        UnregisterFromMultiEvents();
    }

    void InitUniforms()
    {
        uniforms.Init(matchInfo);
        uniforms.resultsMat.mainTexture = uniforms.playerTexture;
    }

    protected void InitTimescaleInterpolator()
    {
        // Parented to this controller, so the interpolator is destroyed along with it.
        timescaleInterpolator = TimescaleInterpolator.Create();
        timescaleInterpolator.transform.parent = transform;
    }

    protected void InitMatch()
    {
        matchInfo.Reset();
        ui.Reset();
        SetTimescale(1f);
        resultsModels.Disable();
        isReadyForSwipe = false;

        isLastTurn = isLastRound = false;

        InitRound();

        cams.Reset();
    }

    protected void InitRound()
    {
        // The value set here is replaced by StartRound, which sets 0 before each round's first
        // turn.
        currentTurn = 1;
        InitTurn();
    }

    protected void InitTurn()
    {
        shotResult = ShotResult.InProgress;
    }

    #endregion

    void Start()
    {
        CoinFlipPlay();
    }

    #region Logic abstracts
    /// <summary>
    /// Start of Swipe
    /// </summary>
    public override bool SwipeStarted()
    {
        return isReadyForSwipe;
    }

    /// <summary>
    /// End of action when swipe is cancelled
    /// </summary>
    public override void SwipeCancelled()
    {
    }

    /// <summary>
    /// One action per readiness: the flag is cleared first, and the current role decides whether
    /// the swipe kicks or dives.
    /// </summary>
    public override void Swipe(Vector2 swipeVector, float swipeTime)
    {
        if (isReadyForSwipe)
        {
            isReadyForSwipe = false;
            if (currentRole == GameRole.Shooter)
            {
                LaunchBall(swipeVector, swipeTime);
            }
            else if (currentRole == GameRole.Keeper)
            {
                LaunchKeeper(swipeVector, swipeTime);
            }
        }
    }
    #endregion

    #region Available actions

    protected ShotInfo CreateShotInfo(Vector2 launchVector, float launchTime)
    {
        return CreateShotInfo(launchVector.x, launchVector.y, launchTime);
    }

    /// <summary>
    /// Same force shape as the challenge kick, except the time factor is 1.5 - time/2, so it falls
    /// to 1 at 1 s and to 0 at 3 s.
    /// </summary>
    protected ShotInfo CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime)
    {
        float sideMod = 150;
        float length = Mathf.Sqrt(launchVectorX*launchVectorX + launchVectorY*launchVectorY);
        float side = (launchVectorX/length)*sideMod;
        float heightMod = 0.6f;
        float height = heightMod*Mathf.Clamp(launchVectorY - 70, 0, 170);
        float distance = 300;

        Vector3 forceVector = new Vector3(side, height, distance);
        forceVector = forceVector/forceVector.magnitude;
        float timeMod = 1.5f - (launchTime/2f);
        forceVector *= (timeMod);

        float shotSpeed = 220;
        forceVector *= shotSpeed;

        return (new ShotInfo(forceVector));
    }

    public void LaunchBall(Vector2 launchVector, float launchTime)
    {
        lastShotInfo = CreateShotInfo(launchVector, launchTime);
        ShotInfoReceived(lastShotInfo);
    }

    /// <summary>
    /// The computer's kick as a made-up swipe: x within ±125, y from 144 to 216 and time from 0.2
    /// to 0.5 s. Through CreateShotInfo the height part runs from 0.6 x 74 = 44.4 to 0.6 x 146 =
    /// 87.6, and the time factor from 1.4 down to 1.25.
    /// </summary>
    public void LaunchRandomBall()
    {
        ShotInfoReceived(
            CreateShotInfo(new Vector2(
                500 * UnityEngine.Random.Range(-0.25f, 0.25f),
                240 * UnityEngine.Random.Range(0.6f, 0.9f)), UnityEngine.Random.Range(0.2f, 0.5f)));
    }

    /// <summary>
    /// A player dive also stops the interpolator and forces normal time, undoing any timescale
    /// change left from the kick.
    /// </summary>
    protected void LaunchKeeper(Vector2 launchVector, float launchTime)
    {
        LaunchKeeper(launchVector.x, launchVector.y, launchTime);
        timescaleInterpolator.Stop();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Maps a swipe to a keeper target: each axis is scaled by 1.5, clamped and divided, with x
    /// mirrored. A swipe of (100, 80) gives x = -150/300 = -0.5 and y = 120/250 = 0.48, and
    /// anything past about 167 sideways stays at ±0.833.
    /// </summary>
    public void LaunchKeeper(float launchVectorX, float launchVectorY, float launchTime)
    {
        isReadyForSwipe = false;
        float keeperPosX = -Mathf.Clamp(launchVectorX*1.5f, -250, 250)/300;
        float keeperPosY = Mathf.Clamp(launchVectorY*1.5f, -60, 240)/250;
        keeper.MoveToShotPosition(keeperPosX, keeperPosY);

        
    }

    public void LaunchRandomKeeper()
    {
        // Random target over the same ranges a player's dive is clamped to: x within ±250/300 and
        // y from -60/250 to 240/250.
        float keeperPosX = -(UnityEngine.Random.value*500 - 250)/300;
        float keeperPosY = (UnityEngine.Random.value * 300 - 60) / 250;
        keeper.MoveToShotPosition(keeperPosX, keeperPosY);
    }

    public void SwapRoles()
    {
        if (currentRole == GameRole.Keeper)
        {
            SetRole(GameRole.Shooter);
        }
        else if (currentRole == GameRole.Shooter)
        {
            SetRole(GameRole.Keeper);
        }
    }

    /// <summary>
    /// Cancels the computer's pending kick and the scheduled end of turn before ending the turn at
    /// once, so neither fires into the next turn.
    /// </summary>
    public virtual void SwapRolesAndRestart()
    {
        SwapRoles();
        CancelInvoke("LaunchRandomBall");
        CancelInvoke("FinishTurnWithSlider");
        FinishTurn();
        Reset();
    }

    /// <summary>
    /// Each role brings its own camera, an optional environment change and a uniform swap.
    /// envElement may be unset, hence the checks.
    /// </summary>
    protected void SetRole(GameRole role)
    {
        if (role == GameRole.Keeper)
        {
            currentRole = GameRole.Keeper;
            cams.EnableKeeperCam();
            if(envElement) envElement.EnvChangeForKeeper();
            uniforms.SwapForOpponentShooter();
        }
        else
        {
            currentRole = GameRole.Shooter;
            cams.EnableShooterCam();
            if (envElement) envElement.EnvChangeForShooter();
            uniforms.SwapForPlayerShooter();
        }
    }

    #endregion

    #region Turn flow

    protected void CoinFlipPlay()
    {
        // The random value is scaled to an integer whose parity decides the flip. Even means
        // heads, which makes the player shooter first.
        CoinFlipPlay(((int) (UnityEngine.Random.value*100000000))%2 == 0);
    }

    protected void CoinFlipPlay(bool heads)
    {
        cams.EnableCoinFlipCam();
        CoinFlipResult(heads);
        CoinFlipFinished();
    }

    protected virtual void CoinFlipResult(bool heads)
    {
        currentRole = initialRole = heads ? GameRole.Shooter : GameRole.Keeper;
    }

    protected void CoinFlipFinished()
    {
        StartMatch();
    }

    #endregion

    #region Penalty logic

    /// <summary>
    /// Use this for initial setup of turns
    /// </summary>
    protected virtual void StartTurn()
    {
        // Each turn starts afresh, so triggers count again and the result is pending.
        shotResult = ShotResult.InProgress;
        turnEnded = false;

        // For the Shooter and Keeper roles this is true exactly when currentRole is Shooter,
        // whichever role the coin gave first.
        bool isPlayerShooter = (currentRole == initialRole && currentRole != GameRole.Keeper) ||
                               (currentRole != initialRole && currentRole == GameRole.Shooter);
        ui.matchStatus.HighlightNextBall(isPlayerShooter, matchInfo.round);

        if (currentRole == GameRole.Shooter)
        {
            StartTurnForShooter();
        }
        else
        {
            StartTurnForKeeper();
        }

        // Drops a timeout left from the previous kick so it cannot end this turn.
        CancelInvoke("TurnTimeout");


        ui.slider.SlideBack(0);
        ui.swipeCanvas.SetActive(true);
    }

    protected virtual void StartTurnForShooter()
    {
        isReadyForSwipe = true;
    }

    protected virtual void StartTurnForKeeper()
    {
        isReadyForSwipe = false;
        // As keeper the player waits: the computer kicks after 1 s, and ShotInfoReceived then
        // opens swipes for the dive.
        this.Reinvoke("LaunchRandomBall", 1f);
    }

    /// <summary>
    /// Starts match round
    /// </summary>
    protected virtual void StartRound()
    {
        // Starting at 0 makes the round's second turn its last one, as checked in TurnResult.
        currentTurn = 0;
        StartTurn();
    }

    /// <summary>
    /// Use this for match-only stuff. Don't use this if there's a championship
    /// </summary>
    protected virtual void StartMatch()
    {
        ui.Toggle(true);
        // Applying the coin-flip role sets its camera and uniforms before the first turn.
        SetRole(currentRole);
        Reset();
        StartRound();
    }

    public virtual void RestartMatch()
    {
        InitMatch();
        timescaleInterpolator.Stop();
        // The pause menu's Resume may come after, so it gives back normal time.
        savedTimescale = 1;
        // Every pending step of the old match goes: the computer's kick, the ball's launch, the
        // turn's timeout and the end of a turn whose result has shown.
        CancelInvoke();

        CoinFlipPlay();
    }

    /// <summary>
    /// Scheduled after a gate hit or a stopped ball. A gate keeps its Gate result, while anything
    /// still pending becomes TimedOut.
    /// </summary>
    protected virtual void TurnTimeout()
    {
        if (shotResult == ShotResult.InProgress)
        {
            shotResult = ShotResult.TimedOut;
        }
        TurnResult();
    }

    /// <summary>
    /// Calculates match result based on GameObject values
    /// </summary>
    protected virtual void TurnResult()
    {
        // Any pending timeout or turn end from this kick is dropped, since the result is now
        // final.
        CancelInvoke("TurnTimeout");
        CancelInvoke("FinishTurn");

        turnEnded = true;

        bool isPlayerShooter = (currentRole == initialRole && currentRole != GameRole.Keeper) ||
                               (currentRole != initialRole && currentRole == GameRole.Shooter);

        // In progress, miss, gate and timeout all count as a miss for the side that shot.
        if (shotResult == ShotResult.InProgress || shotResult == ShotResult.Miss || shotResult == ShotResult.Gate || shotResult == ShotResult.TimedOut)
        {
            ui.TurnResult(isPlayerShooter, matchInfo.round, false);
            if (isPlayerShooter)
            {
                matchInfo.playerMisses++;
            }
            else
            {
                matchInfo.opponentMisses++;
            }
        }
        else if (shotResult == ShotResult.Save)
        {
            ui.TurnResult(isPlayerShooter, matchInfo.round, false);
            if (isPlayerShooter)
            {
                matchInfo.playerSaves++;
            }
            else
            {
                matchInfo.opponentSaves++;
            }
        }
        else if (shotResult == ShotResult.Goal)
        {
            ui.TurnResult(isPlayerShooter, matchInfo.round, true);
            if (isPlayerShooter)
            {
                matchInfo.playerGoals++;
            }
            else
            {
                matchInfo.opponentGoals++;
            }
        }

        // currentTurn is 0 on the round's first kick and 1 on the second, so only the second sets
        // isLastTurn. The round is the last once round + 1 reaches roundNum, which is from round 4
        // when roundNum is 5. Training never has a last round.
        isLastTurn = (currentTurn + 1) == 2;
        isLastRound = ((matchInfo.round + 1) >= roundNum) && !matchInfo.isTraining;
        ui.shotResultPopup.Play(shotResult, currentRole == GameRole.Keeper);
        // The result popup plays for 0.7 s before the slider, which adds another 0.5 s before
        // FinishTurn.
        Invoke("FinishTurnWithSlider", 0.7f);
    }

    void FinishTurnWithSlider()
    {
        ui.slider.SlideAndPause(0.8f);
        Invoke("FinishTurn", 0.5f);
        ui.swipeCanvas.SetActive(false);
    }

    /// <summary>
    /// Advances the turn and swaps roles, so each round gives the player one kick and one dive.
    /// </summary>
    protected virtual void FinishTurn()
    {
        currentTurn++;
        SwapRoles();
        Reset();

        if (isLastTurn)
        {
            FinishRound();
        }
        else
        {
            StartTurn();
        }
    }

    protected virtual void FinishRound()
    {
        // The round count grows before the last-round check, and ShowAdAndResults later compares
        // it with roundNum.
        matchInfo.round++;

        if (isLastRound)
        {
            // A tie after the regular rounds plays one more round. Since isLastRound stays true,
            // the draw is checked again after each extra round.
            if (matchInfo.CheckForDraw())
            {
                ExtraRound();
            }
            else
            {
                FinishMatch();
            }
        }
        else
        {
            StartRound();
        }
    }

    protected void ExtraRound()
    {
        AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty,"Tie breaker!");
        ui.shotResultPopup.Play(ShotResult.TieBreaker, false);
        ui.StartExtraRound();
        StartRound();
    }

    protected virtual void FinishMatch()
    {
        // The draw is checked again here, so a direct call on a tie also leads to an extra round.
        if (!matchInfo.CheckForDraw())
        {
            StartCoroutine(ShowAdAndResults());
        }
        else
        {
            ExtraRound();
        }
    }

    IEnumerator ShowAdAndResults()
    {
        yield return null;

        if (matchInfo.HasPlayerWon())
        {
            // GameBalance grows with every finished match, won or lost. Only a loss resets the
            // winning streak.
            SessionInfo.GameBalance++;
            SessionInfo.WonInARow++;
        }
        else
        {
            SessionInfo.GameBalance++;
            SessionInfo.WonInARow = 0;
        }

        // If the rater shows no prompt, the ad loader appears for 0.3 s; otherwise the flag
        // records that something was shown.
        if (!RaterManager.Instance.IncreaseCounterAndShowRater())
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


        // Drops any pending FinishTurn so no new turn starts under the results.
        CancelInvoke("FinishTurn");
        resultsModels.Enable(matchInfo.HasPlayerWon());
        ui.ShowMatchResults(matchInfo, !matchInfo.isChampionship);
        ui.slider.SlideBack(0);


        if (matchInfo.HasPlayerWon())
        {
            AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Did I win?");
            // Winning after more than roundNum rounds means winning in tie-breaks.
            if(matchInfo.round > roundNum) AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "Hope smasher");
        }
        else
        {
            AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "It's judge's fault!");
            ui.resultsPane.coinsAward.SetupVault();
        }

        cams.EnableMatchResultsCam();

        // Championship matches advance the bracket with the goals scored. Winning the match that
        // ends the championship pays 30 coins, winning any earlier phase pays 5, and a loss pays
        // nothing.
        if (matchInfo.isChampionship && Global.championship != null)
        {
            int scoreDifference = matchInfo.playerGoals - matchInfo.opponentGoals;
            if (scoreDifference < 0) scoreDifference = 0;

            int score = scoreDifference*3 + matchInfo.playerSaves;

            bool endOfChampionship = Global.championship.AdvancePhase(matchInfo.playerGoals, matchInfo.opponentGoals);
            if (endOfChampionship && matchInfo.HasPlayerWon())
            {
                AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty, "I'm number one!");
                Global.Currency += 30;
                ui.resultsPane.coinsAward.AwardPlayer(30);
            }
            else if (!endOfChampionship && matchInfo.HasPlayerWon())
            {
                Global.Currency += 5;
                ui.resultsPane.coinsAward.AwardPlayer(5);
            }
        }
    }

    #endregion

    #region Misc actions

    public void Pause()
    {
        // Remembers the running timescale before freezing time, so Resume gives back whatever
        // timescale was in effect.
        savedTimescale = Time.timeScale;
        Time.timeScale = 0;
        timescaleInterpolator.Pause();
    }

    public void Resume()
    {
        Time.timeScale = savedTimescale;
        timescaleInterpolator.Resume();
    }

    public virtual void Reset()
    {
        // Returns time and the physics step to their base values and puts ball, keeper and shooter
        // back. Cancelling ShootAfterDelay keeps a kick scheduled before the reset from firing.
        SetTimescale(1f);
        Time.fixedDeltaTime = baseFixedDeltaTime;
        ball.Reset();
        keeper.Reset();
        shooter.Reset();
        cams.ShooterCamPlay(0);
        CancelInvoke("ShootAfterDelay");
    }

    #endregion

    #region Global events
    public override void BallHit(GameTrigger.Type triggerType)
    {
        // Triggers after the turn's result are ignored, so a rebound cannot change a finished
        // kick.
        if (!turnEnded)
        {
            switch (triggerType)
            {
                    case GameTrigger.Type.Goal : BallHitGoal(); break;
                    case GameTrigger.Type.Gate : BallHitGate(); break;
                    case GameTrigger.Type.Keeper : BallHitKeeper(); break;
                    case GameTrigger.Type.Miss : BallHitMiss(); break;
            }
        }
    }

    protected virtual void BallHitGoal()
    {
        // A goal overrides a gate hit: a ball that hits the gate and goes in within the 1 s gate
        // timeout still scores.
        if (shotResult == ShotResult.InProgress || shotResult == ShotResult.Save || shotResult == ShotResult.Gate)
        {
            shotResult = ShotResult.Goal;
            TurnResult();
        }
    }

    protected virtual void BallHitGate()
    {
        // A gate hit waits 1 s before ending the turn, leaving time for the ball to go in or be
        // saved.
        if (shotResult == ShotResult.InProgress)
        {
            audioControl.PlayGateHit();
            if (Options.vibrationsEnabled) Handheld.Vibrate();
            shotResult = ShotResult.Gate;
            this.Reinvoke("TurnTimeout", 1f);
        }
    }

    protected virtual void BallHitMiss()
    {
        if (shotResult == ShotResult.InProgress)
        {
            shotResult = ShotResult.Miss;
            TurnResult();
        }
    }

    protected virtual void BallHitKeeper()
    {
        // A keeper touch after a gate hit still counts as a save.
        if (shotResult == ShotResult.InProgress || shotResult == ShotResult.Gate)
        {
            audioControl.PlaySave();
            shotResult = ShotResult.Save;
            TurnResult();
        }
    }

    public virtual void BallStopped()
    {
        // A ball that stops with no trigger is marked TimedOut, and the turn ends 1 s later
        // through TurnTimeout.
        if (shotResult == ShotResult.InProgress)
        {
            shotResult = ShotResult.TimedOut;
            this.Reinvoke("TurnTimeout", 1f);
        }
    }

    public virtual void LeaveMatch()
    {
        // The next scene starts in normal time, also when the pause menu's Resume comes after.
        savedTimescale = 1;
        SetTimescale(1f);
        Application.LoadLevel("Loader");
    }

    #endregion

    #region Events

    protected void SetTimescale(float newTimescale)
    {
        Time.timeScale = newTimescale;
    }

    /// <summary>
    /// Starts the kick animation and fires the ball after a fixed delay of about 1.11 s. When the
    /// player is keeper, swipes open now so the dive can come before or as the ball is struck.
    /// </summary>
    public virtual void ShotInfoReceived(ShotInfo shotInfo)
    {
        
        audioControl.PlayWhistle();

        cams.ShooterCamPlay(1);
        lastShotInfo = shotInfo;
        bool slowedDown = false;

        Invoke("ShootAfterDelay", 1.1133333f);
        shooter.PlayKick(slowedDown);

        
        isReadyForSwipe = currentRole == GameRole.Keeper;

    }

    void ShootAfterDelay()
    {
        ball.Fire(lastShotInfo);
        audioControl.PlayKick();
        cams.ShooterCamPlay(2);
        // When the player keeps goal and has not yet dived, the interpolator brings the timescale
        // back to normal. When the player shoots, the computer keeper dives at random.
        if (currentRole == GameRole.Keeper)
        {
            if (!keeper.moved)
            {
                timescaleInterpolator.BringTimescaleToNormal();
            }
        }
        else
        {
            LaunchRandomKeeper();
        }
    }

    void OnApplicationPause(bool paused)
    {
    }

    #endregion

    #region Other
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ui.ShowMenuAction();
        }
    }
    #endregion
}
