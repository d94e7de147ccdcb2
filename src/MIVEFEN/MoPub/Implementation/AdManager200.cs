/*
 * Configures the shared ad manager base and decides when interstitials may show. Init reads the
 * three fullscreen ad ids from ParameterManager and leaves the reward and banner ids empty. It
 * passes test mode on and false for the interstitial, banner and video initialization flags, then
 * attaches rewarded-video and network handlers, which are all empty. AdsEnabled combines a
 * PlayerPrefs opt-out flag with network reachability. CameBackFromGame and ShowDelayedAd both
 * check readiness and that flag before showing an ad.
 */
using System;
using MIVEFEN.MoPubLib;
using MIVEFEN.ProjectPluginParameters;
using UnityEngine;

namespace MIVEFEN.MoPub.Implementation
{
	public class AdManager200 : AdManagerBase<AdManager200>
	{
		private static string LogTag
		{
			get
			{
				return "[AdManager 2.0.0]";
			}
		}

		public override bool AdsEnabled
		{
			get
			{
				// Ads are off once DisableAds has stored 1 under this key, or while there is no
				// network.
				return PlayerPrefs.GetInt("MoPubAdsDisabled", 0) == 0 && AdManager200.InternetConnected;
			}
		}

		public static bool InternetConnected
		{
			get
			{
				// Any reachability other than NotReachable counts as connected, whether over a
				// carrier or a local network.
				return Application.internetReachability != NetworkReachability.NotReachable;
			}
		}

		public override void Init()
		{
			int interstitialsBeforeRepetition = 2;
			string adIdFullscreenEntry = ParameterManager.Instance.Get("ads_mopub_fs_entry");
			string adIdFullscreenInGame = ParameterManager.Instance.Get("ads_mopub_fs_ingame");
			string adIdFullscreenVideo = ParameterManager.Instance.Get("ads_mopub_fs_video");
			string adIdFullscreenReward = string.Empty;
			string adIdBanner = string.Empty;
			bool testMode = true;
			bool initializeInterstitials = false;
			bool initializeBanner = false;
			bool initializeVideos = false;
			base.Init(interstitialsBeforeRepetition, adIdFullscreenEntry, adIdFullscreenInGame, adIdFullscreenVideo, adIdFullscreenReward, adIdBanner, testMode, initializeInterstitials, initializeBanner, initializeVideos);
			this.ListenToRewardedVideoEvents();
		}

		private void ListenToRewardedVideoEvents()
		{
			AdManagerBase<AdManager200>.RewardedVideoReceivedEvent += new Action(this.RewardedVideoReceived);
			AdManagerBase<AdManager200>.RewardedVideoReceiveFailedEvent += new Action(this.RewardedVideoReceiveFailed);
			AdManagerBase<AdManager200>.RewardedVideoDismissedEvent += new Action(this.RewardedVideoDismissed);
			AdManagerBase<AdManager200>.RewardedVideoShownEvent += new Action(this.RewardedVideoShown);
			AdManagerBase<AdManager200>.RewardedVideoFailedToPlayEvent += new Action(this.RewardedVideoFailedToPlay);
			AdManagerBase<AdManager200>.NetworkStateChangedEvent += new Action<bool>(this.NetworkStateChanged);
		}

		private void RewardedVideoReceived()
		{
		}

		private void RewardedVideoReceiveFailed()
		{
		}

		private void RewardedVideoDismissed()
		{
		}

		private void RewardedVideoShown()
		{
		}

		private void RewardedVideoFailedToPlay()
		{
		}

		private void NetworkStateChanged(bool connectionAvailable)
		{
		}

		public static void CameBackFromGame(Action onClose)
		{
			SessionInfo.GameCounter++;
			// The counter is incremented before the test, so counter values 1, 3 and 5 can show an
			// ad and 2 and 4 never do.
			if (SessionInfo.GameCounter % 2 == 1 && AdManagerBase<AdManager200>.IsInterstitialReady())
			{
				AdManagerBase<AdManager200>.Instance.ShowDelayedAd(true);
				Global.adShownThisTime = true;
			}
			// onClose runs right away in every case, not when the ad is dismissed.
			if (onClose != null)
			{
				onClose();
			}
		}

		/// <summary>
		/// With onlyInGame set, only the in-game interstitial is tried. Otherwise the entry
		/// interstitial is tried first and the in-game one is the fallback.
		/// </summary>
		public void ShowDelayedAd(bool onlyInGame = false)
		{
			if (AdManagerBase<AdManager200>.Instance.AdsEnabled)
			{
				if (onlyInGame)
				{
					AdManagerBase<AdManager200>.ShowInGameInterstitial();
				}
				else if (!AdManagerBase<AdManager200>.TryShowEntryInterstitial())
				{
					AdManagerBase<AdManager200>.ShowInGameInterstitial();
				}
			}
		}

		public static void DisableAds()
		{
			// The flag persists across sessions, and Save writes it straight away, so AdsEnabled
			// stays false from now on.
			PlayerPrefs.SetInt("MoPubAdsDisabled", 1);
			PlayerPrefs.Save();
			AdManagerBase<AdManager200>.DestroyBanner();
		}
	}
}
