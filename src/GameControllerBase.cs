using UnityEngine;

/// <summary>
/// What every match controller shares: the scene actors, the swipe gate, and the goal triggers'
/// event, which reaches the controller through BallHit.
/// </summary>
public abstract class GameControllerBase : MonoBehaviour
{
	public Ball ball;
	public Keeper keeper;
	public GameSceneCameras cams;
	public ResultsModels resultsModels;
	public Material resultsMaterial;
	public AudioControl audioControl;

	public bool isReadyForSwipe;

	/// <summary>
	/// The physics step at the start of the match; Reset puts it back after a slow-motion.
	/// </summary>
	protected float baseFixedDeltaTime;

	/// <summary>
	/// Loads the saved data (a stadium scene played on its own skips the loader), remembers the
	/// physics step and hands the ball this controller.
	/// </summary>
	public virtual void InitMatch(MatchInfo matchInfo)
	{
		Global.Init();
		baseFixedDeltaTime = Time.fixedDeltaTime;
		ball.control = this;
	}

	protected void RegisterForChallengeEvents()
	{
		GameTrigger.TriggerFiredEvent += BallHit;
	}

	protected void UnregisterFromMultiEvents()
	{
		GameTrigger.TriggerFiredEvent -= BallHit;
	}

	/// <summary>
	/// A touch went down on the swipe area; true when a swipe would be taken now.
	/// </summary>
	public abstract bool SwipeStarted();

	public abstract void Swipe(Vector2 swipeVector, float swipeTime);

	public abstract void SwipeCancelled();

	/// <summary>
	/// The ball reached a goal trigger: the net, a post or the bar, the keeper, or a miss zone.
	/// </summary>
	public abstract void BallHit(GameTrigger.Type type);
}
