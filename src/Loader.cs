/*
 * Boots the game: sets up global state, starts loading the first scene in the background with
 * activation held, and keeps this object alive while it waits. The first launch loads the tutorial
 * stadium, later ones the menu. Once loading is far enough along, Load waits in turn for an
 * interstitial ad to cache, for the privacy policy popup to close and for the ad to be dismissed.
 * It then lets the scene activate and destroys this object.
 */
using UnityEngine;
using System.Collections;

using MIVEFEN;
using MIVEFEN.MoPubLib;
using MIVEFEN.MoPub.Implementation;
using MIVEFEN.Other;

/// <summary>
/// Screen that loads all stuff needed for game to run
/// </summary>
public class Loader : MonoBehaviour
{
	public GameObject privacyPolicyPopup;
	public GameObject faderWhite;
	public GameObject tbSplash;

	bool privacyPolicyDone;
	bool adClosed;
	AsyncOperation asyncOp;
	bool tutorialLoading;

	void Awake()
	{
		Global.Init();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		DontDestroyOnLoad( gameObject );
		MIVEFEN.Other.Info.PrivacyPolicy.onClosed += TermsClosed;
		// Dismissal and a failed receive both set adClosed, so the final wait ends either way.
		AdManagerBase<AdManager200>.InterstitialDismissedEvent += HandleonAdCloseEvent;
		AdManagerBase<AdManager200>.InterstitialReceiveFailedEvent += HandleonAdCloseEvent;

		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}

	void Start()
	{
		StartCoroutine( Load() );
	}

	void HandleonAdCloseEvent()
	{
		adClosed = true;
	}

	void TermsClosed( bool result )
	{
		privacyPolicyDone = true;
	}

	void OnDestroy()
	{
		// The events are static, so handlers are removed here to stop them reaching a destroyed
		// loader.
		MIVEFEN.Other.Info.PrivacyPolicy.onClosed -= TermsClosed;
		AdManagerBase<AdManager200>.InterstitialDismissedEvent -= HandleonAdCloseEvent;
		AdManagerBase<AdManager200>.InterstitialReceiveFailedEvent -= HandleonAdCloseEvent;
	}

	IEnumerator Load()
	{
		//TutorialLaunch script. Check if it's first launch
		int numberLaunch = PlayerPrefs.GetInt( "numberLaunch", 0 ) + 1;
		PlayerPrefs.SetInt( "numberLaunch", numberLaunch );
		PlayerPrefs.Save();

		if( PlayerPrefs.GetInt( "numberLaunch" ) <= 1 )
		{
			MatchInfo.NewTutorial();
			asyncOp = Application.LoadLevelAsync( "Stadium01" );
			tutorialLoading = true;
		}
		else
		{
			asyncOp = Application.LoadLevelAsync( "Menu" );
		}

		asyncOp.allowSceneActivation = false;
		// While allowSceneActivation is false Unity holds progress at 0.9, so waiting for 0.8 can
		// finish.
		while( asyncOp.progress < 0.8f ){ yield return null;	}

		yield return StartCoroutine( WaitForInterstitialCacheLoad() );
		yield return StartCoroutine( WaitForPolicyClose() );
		yield return StartCoroutine( WaitForInterstitialCacheToClose() );

		Autodestroy();
	}


	IEnumerator WaitForInterstitialCacheLoad()
	{
		// Waits at most three seconds, counted down by frame time.
		float timeout = 3f;
		if( !AdManagerBase<AdManager200>.Instance.ShouldWaitForAd() ) yield break;

		while( !AdManagerBase<AdManager200>.IsInterstitialReady() && timeout > 0f )
		{
			timeout -= Time.deltaTime;
			yield return null;
		}
	}

	IEnumerator WaitForPolicyClose()
	{
		if( privacyPolicyPopup != null )
		{
			privacyPolicyPopup.SetActive( true );

			while( !privacyPolicyDone )
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}

	}

	IEnumerator WaitForInterstitialCacheToClose()
	{
		// Without a connection or with ads off, this step is skipped; otherwise it waits at most
		// five seconds.
		if(!Device.IsConnected() || Global.noAds ) yield break;

		float timeoutForAdClose = 5f;
		AdManagerBase<AdManager200>.Instance.ShowDelayedAd( false );

		while( !adClosed && timeoutForAdClose > 0f  )
		{
			timeoutForAdClose -= Time.deltaTime;
			yield return null;
		}
	}

	void Autodestroy()
	{
		asyncOp.allowSceneActivation = true;

		Destroy( gameObject );
	}
}
