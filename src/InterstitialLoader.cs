/*
 * On Start, always ends by loading Menu asynchronously. If an ad was already shown it clears that
 * flag and loads at once, and after a rater prompt it also loads at once. Otherwise it hands
 * OnAdClosedOrFailed to the ad manager as the callback.
 */
using UnityEngine;

public class InterstitialLoader : MonoBehaviour
{
	bool adWillShow;
	
	void OnAdClosedOrFailed()
	{
		Application.LoadLevelAsync("Menu");
	}
	
	void Start()
	{
		if(Global.adShownThisTime)
		{
			Global.adShownThisTime = false;
			OnAdClosedOrFailed();
		}
		else
		{
			ShowAdAndWait();
		}
	}
	
	void ShowAdAndWait()
	{
		bool raterShown = MIVEFEN.Rater.Standard.StandardRaterBase<MIVEFEN.Rater.Implementation.RaterManager>.Instance.IncreaseCounterAndShowRater();
		if(raterShown)
		{
			// Only the rater branch increments the game counter here.
			MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter++;
			OnAdClosedOrFailed();
		}
		else
		{
			MIVEFEN.MoPub.Implementation.AdManager200.CameBackFromGame(OnAdClosedOrFailed);
		}
	}
}
