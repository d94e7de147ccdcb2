/*
 * Keeps one scene camera enabled and drives the shooter camera's clips by index. Reset must run
 * before any Enable method: it makes the stadium camera current, and SwitchToCam disables whatever
 * camera is current. The clip index can be written to a string and applied back, and the clip is
 * replayed only when the index changes.
 */
using UnityEngine;
using System;

[Serializable]
public class GameSceneCameras
{

	public Camera shooterCam;
	public Camera keeperCam;
	public Camera coinFlipCam;
	public Camera matchResultsCam;
	public Camera stadiumCam;
	public Camera challengeCam;
	private Camera currentCam;

	public Animation shooterCamAnim;
	private int currentAnimNum;
	/// <summary>
	/// ShooterCamPlay and StringToState index this array, so valid numbers are 0 to 2.
	/// </summary>
	private string[] anims = new string[]{"ShooterCam@MoveIn","ShooterCam@MoveAfterShot", "ShooterCam@GateCloseup",};

	public void EnableChallengeCam() {
		SwitchToCam(challengeCam);
	}

	public void EnableShooterCam() {
		SwitchToCam(shooterCam);
	}

	public void EnableKeeperCam() {
		SwitchToCam(keeperCam);
	}
	
	public void EnableMatchResultsCam() {
		SwitchToCam(matchResultsCam);
	}

	public void EnableCoinFlipCam() {
		SwitchToCam(coinFlipCam);
	}

	private void SwitchToCam(Camera newCam) {
		// Skipping the same camera stops it from being enabled and then disabled in a single call.
		if (currentCam != newCam) {
			newCam.enabled = true;
			currentCam.enabled = false;
			currentCam = newCam;
		}
	}

	public void ShooterCamPlay(int animNum){
		currentAnimNum = animNum;
		shooterCamAnim.Play(anims[currentAnimNum]);
	}




	public string StateToString (){
		string stateInfo = "";
		stateInfo = currentAnimNum.ToString();
		return stateInfo;
	}
	
	public void StringToState (string stateString){
		int nextAnimNum;
		nextAnimNum = int.Parse (stateString);
		if(currentAnimNum != nextAnimNum){
			currentAnimNum = nextAnimNum;
			shooterCamAnim.Play(anims[currentAnimNum]);
		}
	}

	public void Reset(){
		stadiumCam.enabled = true;
		shooterCam.enabled = false;
		keeperCam.enabled = false;
		coinFlipCam.enabled = false;
		matchResultsCam.enabled = false;
		challengeCam.enabled = false;
		currentCam = stadiumCam;
		
	}


	
}
