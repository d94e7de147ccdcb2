/*
 * Debug overlay for ads: it shows the session game counter and whether an interstitial is ready,
 * and draws IMGUI buttons to raise the counter and show a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.MoPub.Implementation;
using MIVEFEN.MoPubLib;

public class InGameAdControll : MonoBehaviour {

	public Text inGameCount;
    public Text adLoaded;
	public GameObject inGameCanvas;

	public static InGameAdControll instance;

	// Use this for initialization
	void Awake () {
		// Exposes the last awakened instance statically.
		instance = this;
		UpdateValue ();
    }
	
	void UpdateValue () {
		inGameCount.text = MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter.ToString ();
	}

	void OnGUI () {
        // Buttons are 200×100, centred horizontally and stacked at y 0, 100 and 200.
        if (GUI.Button(new Rect(Screen.width / 2 - 100, 0, 200, 100), "+1 InGameCount"))
        {
            MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter++;
            UpdateValue();
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 100, 100, 200, 100), "Is Video NI Ready ?"))
        {
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 100, 200, 200, 100), "Play video NI"))
        {
            AdManagerBase<AdManager200>.ShowRewardedVideo();
        }
    }

    private void Update()
    {
        // Polled every frame, so the label follows readiness changes.
        adLoaded.text = AdManagerBase<AdManager200>.IsInterstitialReady().ToString();
    }
}
