/*
 * Boots the game: Awake initialises Global, turns off screen sleep, starts a fade on the splash
 * and keeps this object across loads. Start sends a launch count of 1 or less (0 when the key is
 * absent) into a tutorial match in Stadium01. Any other count loads Menu asynchronously, waiting
 * frame by frame, then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour {
	public GameObject faderWhite;
	public GameObject tbSplash;
	
	private void Awake () {
		Global.Init();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		iTween.FadeTo(tbSplash, iTween.Hash("amount", 0f, "time", 0.3f));
		DontDestroyOnLoad(gameObject);
	}
	
	IEnumerator Start () {
		if(PlayerPrefs.GetInt("numberLaunch") <= 1) {
			MatchInfo.NewTutorial();
			Application.LoadLevel("Stadium01");
			
			Destroy(gameObject);
		} else {
			yield return null;
			
			AsyncOperation loadOp = Application.LoadLevelAsync("Menu");
			
			
			while(!loadOp.isDone){
				yield return null;
			}
			
			Destroy(gameObject);
		}
	}
}
