/*
 * Manages the menu's overlay windows: options, credits, shop, the tutorial and quit prompts, and
 * the unlock window. Start calls UnlockWindow.Init so that UnlockWindow.OpenFor can reach the
 * window. CancelAction closes one open window per call in a fixed priority and passes the cancel
 * on to MMControl only when none is open.
 */
using UnityEngine;
using MIVEFEN.MoPubLib;
using MIVEFEN.MoPub.Implementation;

public class WindowManager : MonoBehaviour {
	
	public MMControl control;
	public GameObject options;
	public GameObject tutorialPrompt;
	public GameObject quitPrompt;
	public CreditsController credits;
	public StoreController shop;
	public UnlockWindow unlockWindow;
	
	private void Start () {
		unlockWindow.Init();
	}
	#region Toggling windows
	/// <summary>
	/// The tutorial and quit prompts are not hidden here.
	/// </summary>
	public void HideAllWindows() {
		HideOptions();
		HideCredits();
		HideShop();
		HideUnlock();
	}
	
	public void ShowOptions() {
		options.SetActive(true);
	}
	
	private void HideOptions() {
		options.SetActive(false);
	}
	
	public void ShowCredits() {
		credits.Toggle(true);
	}
	
	private void HideCredits() {
		credits.Toggle(false);
	}
	
	public void ShowShop() {
		shop.Toggle(true);
        // Opening the shop also destroys the ad banner.
        AdManagerBase<AdManager200>.DestroyBanner();
	}
	
	private void HideShop() {
		shop.Toggle(false);
	}
	
	public void ShowGameCenter() {
	}
	
	private void ShowTutorialPrompt() {
		tutorialPrompt.SetActive(true);
	}
	
	public void HideTutorialPrompt() {
		tutorialPrompt.SetActive(false);
	}
	
	public void ShowQuitPrompt() {
		quitPrompt.SetActive(true);
	}
	
	private void HideQuitPrompt() {
		quitPrompt.SetActive(false);
	}
	
	private void HideUnlock() {
		unlockWindow.Hide();
	}
	#endregion
	
	public void CancelAction() {
		// Checks run in this order. With options and shop both open, the first cancel closes
		// options and the second closes the shop.
		if(quitPrompt.activeSelf) HideQuitPrompt();
		else if(options.activeSelf) HideOptions();
		else if(tutorialPrompt.activeSelf) HideTutorialPrompt();
		else if(credits.gameObject.activeSelf) HideCredits();
		else if(shop.gameObject.activeSelf) HideShop();
		else if(unlockWindow.gameObject.activeSelf) HideUnlock();
		else control.CancelAction();
	}
	
	private void Feedback() {
		// Hands a mailto link to the platform's mail handler.
		Application.OpenURL("mailto:feedback@studio.example");
	}
}
