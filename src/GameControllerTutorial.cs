/*
 * Runs a scripted penalty tutorial on top of the penalty controller. The player first shoots until
 * they score, then keeps goal against a fixed automatic shot until they save it, and then the menu
 * is loaded. The stage field sets which lesson the next turn runs. Each outcome handler sets
 * shotResult and calls ShowShotResult, which plays the popup and later finishes the turn.
 * FinishTurn then calls SelectStage to replay the lesson, move on or leave.
 */
using UnityEngine;

public class GameControllerTutorial : GameControllerPenalty {
	

	public Transform fingerPrefab;
	public GameObject fadePrefab;

	private Transform finger;
	private GameObject fade;

	/// <summary>
	/// Tutorial progress: 0 is the shooting lesson, 1 the keeping lesson, and 2 or more ends the
	/// tutorial at the next SelectStage.
	/// </summary>
	private int stage;

	/// <summary>
	/// Set by a keeper swipe, so SetZeroTimescale does not freeze a player who reacted within the
	/// first second.
	/// </summary>
	private bool keeperLaunched;

	
	
	// Use this for initialization
	void Start () {
		
		StartMatch();
		
	}
	
	
	/// <summary>
	/// Sets up a shooter turn with the slider cleared, then Stage0 adds the finger hint and allows
	/// the swipe.
	/// </summary>
	protected override void StartMatch () {
		
		ui.Toggle(false);
		currentRole = GameRole.Shooter;
		shotResult = ShotResult.InProgress;
		SetRole(currentRole);
		Reset ();
		StartTurnForShooter();
		
		
		
		ui.slider.SlideBack(0);
		ui.swipeCanvas.SetActive(true);
		
		
		Stage0();
		
	}

	
	/// <summary>
	/// Clears turnEnded and the result before SelectStage, so handlers guarded by InProgress react
	/// again on the replayed or next lesson.
	/// </summary>
	protected override void FinishTurn ()
	{
		Reset();
		shotResult = ShotResult.InProgress;
		turnEnded = false;
		ui.slider.SlideBack(0);
		ui.swipeCanvas.SetActive(true);

		SelectStage();
		
	}

	/// <summary>
	/// A cancelled swipe does nothing here; the turn stays as it was.
	/// </summary>
	public override void SwipeCancelled() {
		
	}


	public override void Swipe(Vector2 swipeVector, float swipeTime) {
		if (isReadyForSwipe) {

			// Cleared first, so a turn takes only one launch. The finger hint goes on the first
			// swipe.
			isReadyForSwipe = false;
			if(finger!=null) Destroy(finger.gameObject);
			if (currentRole == GameRole.Shooter) {
				LaunchBall(swipeVector, swipeTime);
			} else if (currentRole == GameRole.Keeper) {
				keeperLaunched = true;
				LaunchKeeper (swipeVector, swipeTime);
			}
		}

	}

	
	void ShowShotResult ()
	{

		// A gate hit schedules TurnTimeout; cancelling it keeps the result popup from being shown
		// twice. The turn ends with the result, so a ball still moving can't give a second one.
		CancelInvoke("TurnTimeout");
		turnEnded = true;
		
		ui.shotResultPopup.Play (shotResult, currentRole==GameRole.Keeper);
		
		Invoke ("FinishTurnWithSlider", .7f);
		
	}

	void Stage0 () {


		finger = Instantiate (fingerPrefab)as Transform;
		// Parented to the ball so the hint sits beside it in the ball's local space.
		finger.parent = ball.transform;
		finger.localPosition = new Vector3 (-1, 1, 2);
		finger.localScale = Vector3.one * 4;
		finger.localEulerAngles = new Vector3 (0, 180, 90);

		iTween.MoveBy(finger.gameObject, iTween.Hash("amount", new Vector3(.25f,.25f,0), "islocal", true,
                                                     "easetype", iTween.EaseType.linear,
                                                     "time", 1f, "looptype", iTween.LoopType.loop));


		shotResult = ShotResult.InProgress;
		isReadyForSwipe = true;

	}
	
	
	void Stage1 () {

		fade = Instantiate (fadePrefab)as GameObject;
		fade.SetActive(true);
		Transform arrow = fade.transform.GetChild (0);
		iTween.MoveBy(arrow.gameObject, iTween.Hash("amount", new Vector3(-.1f,0,0), "islocal", true,
                                                     "easetype", iTween.EaseType.linear,
                                                     "time", .5f, "looptype", iTween.LoopType.loop));
		Invoke ("Stage1c", 2);
	}

	void Stage1c () {
		shotResult = ShotResult.InProgress;
		isReadyForSwipe = true;
		fade.SetActive(false);
		currentRole = GameRole.Shooter;
		SetRole(currentRole);
		StartTurnForShooter();
	}

	void Stage2 () {
		
		shotResult = ShotResult.InProgress;
		keeperLaunched = false;
		currentRole = GameRole.Keeper;
		SetRole(currentRole);
		isReadyForSwipe =false;
		// The keeper lesson fires a fixed shot with swipe (50,120) over 0.2 s, so each replay
		// faces the same ball.
		LaunchBall (new Vector2 (50,120), .2f);
		// A finger left from an earlier stage is reused as it is. A new one is made on the keeper
		// only when none exists.
		if(finger==null)
		{
		finger = Instantiate (fingerPrefab)as Transform;
		finger.parent = keeper.transform;
		finger.localPosition = new Vector3 (1.5f, 1.5f, -2);
		finger.localScale = Vector3.one * 4;
		finger.localEulerAngles = Vector3.zero;
		}

		// Ignoring timescale keeps the hint moving after SetZeroTimescale has frozen the game.
		iTween.MoveBy(finger.gameObject, iTween.Hash("amount", new Vector3(-1.5f,0,0),"ignoretimescale", true, "islocal", true,
		                                             "easetype", iTween.EaseType.linear,
		                                             "time", 1f, "looptype", iTween.LoopType.loop));

		// After one second the ball is held mid-flight until the player swipes, unless they
		// already have.
		Invoke ("SetZeroTimescale", 1);
	}

	
	void SetZeroTimescale()
	{
		if(!keeperLaunched)SetTimescale(0);
	}

	void SelectStage () {

		if (stage == 0) {
			Stage0 ();
		} else if (stage == 1) {
			Stage2();
		}else {
			// The achievement needs a stored "numberLaunch" count of at least 2. The menu loads
			// either way.
			int launchCount = PlayerPrefs.GetInt("numberLaunch",0);
			if(launchCount>=2) AchievementsController.UnlockAchievement(TypeOfAchievement.Penalty,"Freshman");
			BackToMenu ();
		}
	}

	void BackToMenu () {
		Application.LoadLevel ("Menu");
	}
	
	protected override void BallHitGoal() {

		// A gate hit leaves TryAgain unshown, so a ball that still crosses the line after it
		// counts.
		if (shotResult == ShotResult.InProgress || shotResult == ShotResult.Save || 
		    shotResult==ShotResult.Gate || shotResult == ShotResult.TryAgain) {

			// A goal only counts in stage 0 and moves on to keeping. A goal let in during stage 1
			// is TryAgain, so Stage2 runs again.
			if(stage < 1){
				shotResult = ShotResult.Goal;
				stage++;
			}
			else shotResult = ShotResult.TryAgain;

			ShowShotResult();
		}

	}

	protected override void BallHitGate()
	{
		if(shotResult==ShotResult.InProgress)
		{
			audioControl.PlayGateHit();
			shotResult = ShotResult.TryAgain;
			// Gives the ball one second to still reach the goal before TurnTimeout shows the
			// TryAgain.
			this.Reinvoke ("TurnTimeout",1f);
		}

	}
	
	protected override void BallHitMiss() {
		
		if (shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TryAgain;
			ShowShotResult ();
		}
		
	}
	
	protected override void BallHitKeeper() {

		if (shotResult == ShotResult.InProgress || shotResult == ShotResult.Gate) {
			audioControl.PlaySave();

			shotResult = ShotResult.Save;
			ShowShotResult();
			// Only the keeper's stage advances, after the popup is scheduled; the next FinishTurn
			// then sees stage 2 and leaves. A save of the player's shot is tried again.
			if (stage == 1) stage++;
		}


	}

	public override void BallStopped()
	{
		if (shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TryAgain;
			ShowShotResult ();
		}
		
	}

	/// <summary>
	/// A TryAgain set by a gate hit is kept. Only a turn still InProgress becomes TimedOut.
	/// </summary>
	protected override void TurnTimeout()
	{
		if (shotResult == ShotResult.InProgress) {
			shotResult = ShotResult.TimedOut;
		}

		ShowShotResult();
		
	}
	
}
