/*
 * Plays the shooter's idle and kick clips by index. It writes the clip index and time to a string
 * so another copy can follow, and a new index there plays that clip frozen at speed 0. Reset
 * restores both clip speeds and the idle clip, and Toggle off resets before hiding.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {

	public Transform hips;

	private Animation anim;
	private string currentAnimName;
	private int currentAnimNum;

	/// <summary>
	/// Index 0 is idle and index 1 is the kick, and SetAnim keeps the index and name in step.
	/// </summary>
	private string[] animNames = new string[]{"idle","strike_win"};

	void Awake() {
		anim = GetComponent<Animation>();
		foreach (AnimationState state in animation) {
			state.speed=1.2f;
        }

		SetAnim(0);
	}

	private void SetAnim(int animNum) {
		currentAnimNum = animNum;
		currentAnimName = animNames[currentAnimNum];
	}

	public void PlayKick(bool slowedDown) {
		// -- player animations
		SetAnim(1);
		anim[currentAnimName].speed = 1.5f;
		anim.Play(currentAnimName);
	}
	
	public void Reset() {
		enabled = false;
		
		// Restores the idle and kick speeds, which StringToState may have frozen at 0.
		anim[animNames[0]].speed = 1.2f;
		anim[animNames[1]].speed = 1.5f;
		SetAnim(0);
		anim.Play(currentAnimName);
	}

	public void Toggle(bool on) {
		if (!on) {
			Reset ();
		}
		gameObject.SetActive(on);
	}

	public string StateToString (){
		string stateInfo = "";
		
		// Example: the kick 0.25 seconds in gives "1.250".
		stateInfo = currentAnimNum + "." + Mathf.CeilToInt (anim[currentAnimName].time*1000);
		return stateInfo;
	}
	
	public void StringToState (string stateString){
		string[] stateParts = stateString.Split('.');
		
		int newAnim = int.Parse (stateParts[0]);

		float newTime = int.Parse (stateParts[1])/1000f;
		
		if(newAnim != currentAnimNum){
			SetAnim(newAnim);
			anim[currentAnimName].speed = 0f;
			anim.Play(currentAnimName);
		}

		SetNextTime(newTime);
	}
	
	public void SetNextTime(float time){
		enabled = true;
	}
	
}
