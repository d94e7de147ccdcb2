/*
 * Animates the goalkeeper's dive. Given a shot offset, it clamps a target spot and picks one catch
 * clip by zone. For high side catches it also moves the body along a three-point tween path. Reset
 * restores the start pose and spot. The clip index, position and clip time can be written to a
 * string and read back, and the clip is frozen when the index changes.
 */
using UnityEngine;

// -- responsible for the keeper's control and animation 

public class Keeper : MonoBehaviour
{
	private const string START_ANIM = "start_position";
	private const string RIGHT_HIGH_CATCH = "right_high_catch";
	private const string LEFT_HIGH_CATCH = "left_high_catch";
	private const string RIGHT_LONG_CATCH = "right_long_catch";
	private const string LEFT_LONG_CATCH = "left_long_catch";
	private const string CENTRAL_HIGH_CATCH = "central_high_catch";
	private const string CENTRAL_LOW_CATCH = "central_low_catch";
	private const string CENTRAL_STRAIGHT_CATCH = "central_catch";

	private string currentAnimName = START_ANIM;
	/// <summary>
	/// The order matches KeeperAnim, so an enum value cast to int indexes its clip name here.
	/// </summary>
	private string[] animNames = new string[] {
	START_ANIM,
	RIGHT_HIGH_CATCH,
	LEFT_HIGH_CATCH,
	RIGHT_LONG_CATCH,
	LEFT_LONG_CATCH,
	CENTRAL_HIGH_CATCH,
	CENTRAL_LOW_CATCH,
	CENTRAL_STRAIGHT_CATCH,
	};

	public GameControllerPenalty control;
	public Transform hips;

	private Vector3 initialPos;
	private Vector3 shotPos;
	private Vector3[] path;

	public Transform ball;

	private KeeperAnim currAnim;

	private float animDelay;
	private float animCutTime;
	private float averageShotTime;

	private enum KeeperAnim
	{
		Start,
		RightHighCatch,
		LeftHighCatch,
		RightLongCatch,
		LeftLongCatch,
		CentralHighCatch,
		CentralLowCatch,
		CentralStraightCatch
	}

	public bool gotHitByBall;

    public bool moved = false;


    private Transform tf;

	private Animation anim;

	void Awake() {
		tf = transform;

		initialPos = tf.position;

		path = new Vector3[3];
		path[0] = initialPos;

		anim = GetComponent<Animation>();

		// Every clip starts at speed 1.2, and MoveToShotPosition and Reset later set the chosen
		// clip's speed again.
		foreach (AnimationState state in animation) {
			state.speed=1.2f;
        }
	}

	void Start () {
        moved = false;
		// The component stays disabled until SetNextTime enables it.
		enabled = false;
	}
	
	public void MoveToShotPosition(float x, float y) {
        moved = true;

		// Keep in bounds
		shotPos = new Vector3(
			Mathf.Clamp(transform.position.x + x, -2.7f, 2.7f),
			Mathf.Clamp(transform.position.y + y, 0f, 2f),
			transform.position.z
			);

		Vector3 pathEndPos = initialPos;
		float tweenTime = 0f;

		// Both the tween delay and the tween time are divided by this value.
		const float magicSpeed = 1.5f;

		// Check if keeper goes into middle
		if (Mathf.Abs(x) < 0.15f)
		{
			// -- up or down
			if (shotPos.y > 0.8f)
			{
				// When x lies within ±0.15 the keeper dives centrally. Because y is clamped to 0
				// or more, the low catch plays only when the clamped y is exactly 0.
				currAnim = KeeperAnim.CentralHighCatch;
				currentAnimName = CENTRAL_HIGH_CATCH;
			}
			else if (shotPos.y > 0f)
			{
				currAnim = KeeperAnim.CentralStraightCatch;
				currentAnimName = CENTRAL_STRAIGHT_CATCH;
			}
			else 
			{
				currAnim = KeeperAnim.CentralLowCatch;
				currentAnimName = CENTRAL_LOW_CATCH;
			}

			anim[currentAnimName].speed = 1.2f;
		} 
		else if (shotPos.y < 0.6f) {
			// Long catch
			if (shotPos.x < 0f) {
				// A negative x plays the right-side clip and a positive x the left-side one.
				currAnim = KeeperAnim.RightLongCatch;
				currentAnimName = RIGHT_LONG_CATCH;
			} else {
				currAnim = KeeperAnim.LeftLongCatch;
				currentAnimName = LEFT_LONG_CATCH;
			}
			anim[currentAnimName].speed = 1.75f;
		}
		else
		{
			currAnim = (shotPos.x < 0f) ? KeeperAnim.RightHighCatch : KeeperAnim.LeftHighCatch;


			if (shotPos.x < 0f) {
				currAnim = KeeperAnim.RightHighCatch;
				currentAnimName = RIGHT_HIGH_CATCH;
			} else {
				currAnim = KeeperAnim.LeftHighCatch;
				currentAnimName = LEFT_HIGH_CATCH;
			}

			// Worked example: a keeper at x 0, y 0 with input (1, 1) gets shotPos (1, 1) and a
			// left high catch. The shift gives (2, 0.8) and a path end x of 3.2. The tween waits
			// 0.1 seconds and runs about 0.87.
			tweenTime = 1.5f;

			animDelay = 0.15f;
			animCutTime = 0.2f;

			shotPos.y -= 0.2f;
			shotPos.x *= 2f;

			pathEndPos.x = (shotPos.x - initialPos.x) * 1.6f + initialPos.x;
			
			path[1] = shotPos;
			path[2] = pathEndPos;
			iTween.MoveTo(gameObject, iTween.Hash("path", path, "delay", animDelay/magicSpeed, "time", (tweenTime - animCutTime)/magicSpeed, "easetype", iTween.EaseType.easeInOutSine));
			anim[currentAnimName].speed = 1.2f;
		}
		

		
		// -- game object animations
		PlayAnim();
	}

	void PlayAnim()
	{
		anim.CrossFade (currentAnimName, 0.1f);
	}

	public void Reset() {

        enabled =false;
		gotHitByBall = false;

		// Stopping the tween first keeps it from moving the keeper after the position is restored.
		iTween.Stop(gameObject);
        CancelInvoke("PlayAnim");

		// -- kill keeper position tween
        currAnim = KeeperAnim.Start;
		currentAnimName = START_ANIM;
		animation[currentAnimName].speed=1.2f;
        animation.Play(currentAnimName);

        moved = false;

		tf.position = initialPos;

		shotPos = Vector3.zero;

	}

	public string StateToString (){
		string stateInfo = "";
		
		// The format is the enum index, the local position and the clip time in milliseconds
		// rounded up, joined by dots.
		stateInfo = ((int)currAnim).ToString () + "." + tf.SerializePositionLocal () + "." + Mathf.CeilToInt (anim[currentAnimName].time*1000);

		return stateInfo;
	}

	/// <summary>
	/// Reads the first field as the clip index and the third as milliseconds. A new index plays its
	/// clip frozen at speed 0.
	/// </summary>
	public void StringToState (string stateString){
		string[] stateParts = stateString.Split('.');
		int newAnim = int.Parse (stateParts[0]);


		float newTime = int.Parse (stateParts[2])/1000f;

		if(newAnim != (int)currAnim){
			currAnim = (KeeperAnim)newAnim;
			currentAnimName = animNames[newAnim];
            anim[currentAnimName].speed = 0f;
			anim.Play(currentAnimName);
		}
		SetNextTime(newTime, stateParts[1]);
	}
	
	public void SetNextTime(float nextTime, string nextPosString){
		enabled = true;
	}
}
