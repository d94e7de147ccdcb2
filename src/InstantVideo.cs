/*
 * Slides this object between its starting local position and an offset anchor, showing it only
 * while a rewarded video is ready and the main pane is active. Ad events and a polling coroutine
 * started on menu scene loads feed SetCanShow or SetHasAd, which call Refresh to start the slide
 * in or out. When a video is shown, a reward popup opens and 50 currency is added; Escape closes
 * it and restarts polling.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using MIVEFEN.MoPub.Implementation;
using MIVEFEN.MoPubLib;

public class InstantVideo : MonoBehaviour
{
	public float xMoveOffset;
	public float yMoveOffset;
	public bool shown = false;
	public bool isMoving = false;
	
	/// <summary>
	/// Created in Awake as a sibling placed at the start position plus the offsets; Show tweens
	/// toward it.
	/// </summary>
	GameObject targetAnchor;
	Vector3 initPos;

	public bool canShow = false;
	public bool hasAd = false;
	/// <summary>
	/// Set at once when a slide starts, while shown changes only when the tween completes.
	/// </summary>
	bool isVisible = false;

	public GameObject mainPane;
	protected GameObject shop;
	
	public GameObject rewardPopup;
	protected bool updateEnabled = false;
	protected Coroutine updateButtonCoroutine;
	System.Action ShowRewardedVideo = AdManager200.ShowRewardedVideo;

	protected bool rewardedVideoReady {
		get {
			return AdManager200.IsRewardedVideoReady();
		}
	}

	/// <summary>
	/// The anchor shares this object's parent, so both local positions use one frame; with a start
	/// of (0,-100,0) and offsets 0 and 150 the anchor sits at (0,50,0).
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(transform.parent.gameObject);
		initPos = transform.localPosition;
		targetAnchor = new GameObject("TargetAnchor");
		targetAnchor.transform.parent = transform.parent.transform;
		targetAnchor.transform.localPosition = new Vector3(transform.localPosition.x + xMoveOffset, transform.localPosition.y + yMoveOffset, transform.localPosition.z);
	}

	protected virtual void Start() {
		AdManager200.RewardedVideoReceivedEvent += RewardedVideoReceivedListener;
		AdManager200.RewardedVideoReceiveFailedEvent += RewardedVideoReceiveFailedListener;
		AdManager200.RewardedVideoShownEvent += RewardedVideoShownListener;

		SetCanShow(false);
	}

	void OnLevelWasLoaded() {
		if (Application.loadedLevelName.Contains("Menu")) {
			mainPane = GameObject.Find("MainPane");
			shop = GameObject.Find("Shop");
			
			updateButtonCoroutine = StartCoroutine(UpdateButtonState(0.5f));
		}
		else {
			if (updateButtonCoroutine != null) {
				StopCoroutine(updateButtonCoroutine);
			}
			updateEnabled = false;
			SetCanShow(false);
		}
	}

	/// <summary>
	/// Each tick recomputes both flags; if the pane is missing, canShow stays false for that tick
	/// and the pane is looked up for the next.
	/// </summary>
	protected virtual IEnumerator UpdateButtonState(float updateTime) {
		while (true) {
			canShow = false;
			hasAd = false;
			hasAd = rewardedVideoReady;

			if (mainPane != null) {
				canShow = mainPane.activeSelf;
			}
			else {
				mainPane = GameObject.Find("MainPane");
			}

			Refresh();
			yield return new WaitForSeconds(updateTime);
		}
	}
	
	void Update() {
		if (updateEnabled) {
			// Gated by updateEnabled, which ShowPopupReward sets, so Escape closes the open popup.
			if (Input.GetKey(KeyCode.Escape)) {
				HidePopupReward();
			}
		}
	}

	void RewardedVideoReceivedListener() {
		SetHasAd(rewardedVideoReady);
	}

	void RewardedVideoReceiveFailedListener() {
		SetHasAd(rewardedVideoReady);
	}

	protected virtual void RewardedVideoShownListener() {
		SetHasAd(rewardedVideoReady);
		HandleShowResult(true);
	}
	
	protected void SetCanShow(bool canShow) {
		this.canShow = canShow;

		Refresh();
	}

	protected void SetHasAd(bool hasAd) {
		this.hasAd = hasAd;

		Refresh();
	}

	protected void Refresh() {
		// Requiring !isVisible here and isVisible below makes repeated polling a no-op, so a
		// running tween is not restarted.
		if (canShow && hasAd && !isVisible) {
			Show();
		}
		else if (!canShow || !hasAd) {
			if (isVisible) {
				Hide(false);
			}
		}
	}

	void Show() {
		isVisible = true;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", targetAnchor.transform.localPosition, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject,"oncomplete", "SetVisibleState", "oncompleteparams", true));

		isMoving = true;
	}

	void Hide(bool instant) {
		iTween.Stop(gameObject);
		isVisible = false;

		// An instant hide snaps back and sets the state directly, as no tween will call
		// SetVisibleState.
		if (!instant) {
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, iTween.Hash("position", initPos, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject, "oncomplete", "SetVisibleState", "oncompleteparams", false));
			
			isMoving = true;
		}
		else {
			gameObject.transform.localPosition = initPos;
			SetVisibleState(false);
		}
	}
	
	/// <summary>
	/// iTween calls this when a tween completes, passing the oncompleteparams value; shines start
	/// only on arrival and only if not already started.
	/// </summary>
	void SetVisibleState(bool state) {
		shown = state;
		isMoving = false;

		if (shown) {
			ShineAdColony[] shines = GetComponentsInChildren<ShineAdColony>();
			for (int i = 0; i < shines.Length; i++) {
				if (!shines[i].started) {
					shines[i].StartShining();
				}
			}
		}
	}

	void PlayVideo() {
		Hide(true);
		hasAd = false;
		ShowRewardedVideo();
	}
	
	protected virtual void HandleShowResult(bool result) {
		int reward = 50;

		if (result) {
			ShowPopupReward();

			Global.Currency += reward;
			
			// The store's currency display is refreshed only if a Shop object exists.
			GameObject shop = GameObject.Find("Shop");
			if (shop != null) {
				shop.GetComponent<StoreController>().RefreshCurrency();
			}
		}
		else {
			//nothing
		}
	}
	
	void ShowPopupReward() {
		rewardPopup.SetActive(true);
		updateEnabled = true;
	}
	
	void HidePopupReward() {
		rewardPopup.SetActive(false);
		// The loop that is running stops first, so only one polls and leaving the menu stops it.
		if (updateButtonCoroutine != null) {
			StopCoroutine(updateButtonCoroutine);
		}
        updateButtonCoroutine = StartCoroutine(UpdateButtonState(1f));
		updateEnabled = false;
	}
}
