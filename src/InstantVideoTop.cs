/*
 * Shows the button while the Shop object is active instead of the main pane, also enabling Escape
 * handling then.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using MIVEFEN.MoPub.Implementation;
using MIVEFEN.MoPubLib;

public class InstantVideoTop : InstantVideo
{
	protected override IEnumerator UpdateButtonState(float updateTime) {
		while (true) {
			updateEnabled = false;
			SetCanShow(false);

			if (shop != null) {
				if (shop.activeSelf) {
					updateEnabled = true;
					SetCanShow(true);
				}
			}
			else {
				shop = GameObject.Find("Shop");
			}

			yield return new WaitForSeconds(updateTime);
		}
	}

	/// <summary>
	/// With no HandleShowResult call, this variant grants no reward; it only restarts polling.
	/// </summary>
	protected override void RewardedVideoShownListener() {
		SetHasAd(rewardedVideoReady);
		if (updateButtonCoroutine != null) {
			StopCoroutine(updateButtonCoroutine);
		}
		updateButtonCoroutine = StartCoroutine(UpdateButtonState(1f));
	}
}
