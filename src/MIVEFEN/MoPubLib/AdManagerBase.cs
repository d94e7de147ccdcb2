using System;
using MoPub;
using UnityEngine;

namespace MIVEFEN.MoPubLib
{
	/// <summary>
	/// Ad manager shared by the project's ad setups. Init says which kinds (interstitials, banner,
	/// rewarded videos) are used; only those are asked of the ad network. A kind that was not
	/// initialised is never ready, and showing it fails at once through its failed event.
	/// </summary>
	public abstract class AdManagerBase<T> where T : AdManagerBase<T>, new()
	{
		private static T instance;
		private static bool listeningToNetwork;
		private static bool networkConnected;

		public static event Action InterstitialDismissedEvent;
		public static event Action InterstitialReceiveFailedEvent;
		public static event Action RewardedVideoReceivedEvent;
		public static event Action RewardedVideoReceiveFailedEvent;
		public static event Action RewardedVideoDismissedEvent;
		public static event Action RewardedVideoShownEvent;
		public static event Action RewardedVideoFailedToPlayEvent;
		public static event Action<bool> NetworkStateChangedEvent;

		private int interstitialsBeforeRepetition;
		private string adIdFullscreenEntry;
		private string adIdFullscreenInGame;
		private string adIdFullscreenVideo;
		private string adIdFullscreenReward;
		private string adIdBanner;
		private bool testMode;
		private bool interstitialsInitialized;
		private bool videosInitialized;

		private int inGameChances;
		private bool entryShown;
		private bool bannerShown;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}

		/// <summary>
		/// The base has no switch of its own; a subclass may turn ads off.
		/// </summary>
		public virtual bool AdsEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The reward unit, or the fullscreen video unit when no reward unit is given.
		/// </summary>
		private string RewardedAdUnit
		{
			get
			{
				return string.IsNullOrEmpty(adIdFullscreenReward) ? adIdFullscreenVideo : adIdFullscreenReward;
			}
		}

		/// <summary>
		/// Without settings of its own, the base initialises no ad kind.
		/// </summary>
		public virtual void Init()
		{
			Init(0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, false, false, false);
		}

		public void Init(int interstitialsBeforeRepetition, string adIdFullscreenEntry, string adIdFullscreenInGame, string adIdFullscreenVideo, string adIdFullscreenReward, string adIdBanner, bool testMode, bool initializeInterstitials, bool initializeBanner, bool initializeVideos)
		{
			this.interstitialsBeforeRepetition = interstitialsBeforeRepetition;
			this.adIdFullscreenEntry = adIdFullscreenEntry;
			this.adIdFullscreenInGame = adIdFullscreenInGame;
			this.adIdFullscreenVideo = adIdFullscreenVideo;
			this.adIdFullscreenReward = adIdFullscreenReward;
			this.adIdBanner = adIdBanner;
			this.testMode = testMode;
			this.interstitialsInitialized = initializeInterstitials;
			this.videosInitialized = initializeVideos;

			networkConnected = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("[AdManager] init: interstitials " + initializeInterstitials + ", banner " + initializeBanner + ", videos " + initializeVideos + (testMode ? " (test mode)" : ""));

			if (!initializeInterstitials && !initializeBanner && !initializeVideos)
			{
				return;
			}
			if (!listeningToNetwork)
			{
				MoPubNetwork.AdLoadedEvent += AdLoaded;
				MoPubNetwork.AdFailedEvent += AdFailed;
				MoPubNetwork.AdShownEvent += AdShown;
				MoPubNetwork.AdDismissedEvent += AdDismissed;
				listeningToNetwork = true;
			}
			if (initializeInterstitials)
			{
				MoPubNetwork.RequestAd(adIdFullscreenEntry, testMode);
				MoPubNetwork.RequestAd(adIdFullscreenInGame, testMode);
			}
			if (initializeVideos)
			{
				MoPubNetwork.RequestAd(RewardedAdUnit, testMode);
			}
			if (initializeBanner && AdsEnabled)
			{
				MoPubNetwork.ShowBanner(adIdBanner);
				bannerShown = true;
			}
		}

		/// <summary>
		/// True while the entry interstitial may still come this launch, so the loading screen waits
		/// a little for it to load.
		/// </summary>
		public bool ShouldWaitForAd()
		{
			return interstitialsInitialized && AdsEnabled && !entryShown;
		}

		public static bool IsInterstitialReady()
		{
			CheckNetworkState();
			AdManagerBase<T> manager = Instance;
			if (!manager.interstitialsInitialized || !manager.AdsEnabled)
			{
				return false;
			}
			return MoPubNetwork.IsAdReady(manager.adIdFullscreenInGame) || (!manager.entryShown && MoPubNetwork.IsAdReady(manager.adIdFullscreenEntry));
		}

		public static bool IsRewardedVideoReady()
		{
			CheckNetworkState();
			AdManagerBase<T> manager = Instance;
			return manager.videosInitialized && manager.AdsEnabled && MoPubNetwork.IsAdReady(manager.RewardedAdUnit);
		}

		/// <summary>
		/// The entry interstitial is shown at most once per launch. Returns whether it was shown.
		/// </summary>
		public static bool TryShowEntryInterstitial()
		{
			AdManagerBase<T> manager = Instance;
			if (!manager.interstitialsInitialized || !manager.AdsEnabled || manager.entryShown || !MoPubNetwork.IsAdReady(manager.adIdFullscreenEntry))
			{
				return false;
			}
			manager.entryShown = true;
			MoPubNetwork.ShowAd(manager.adIdFullscreenEntry);
			return true;
		}

		/// <summary>
		/// Each call is one in-game chance; the interstitial is shown on every
		/// interstitialsBeforeRepetition-th chance. With none to show, the failed event fires at once.
		/// </summary>
		public static void ShowInGameInterstitial()
		{
			AdManagerBase<T> manager = Instance;
			if (!manager.interstitialsInitialized || !manager.AdsEnabled || !MoPubNetwork.IsAdReady(manager.adIdFullscreenInGame))
			{
				Debug.Log("[AdManager] no in-game interstitial to show");
				if (InterstitialReceiveFailedEvent != null)
					InterstitialReceiveFailedEvent();
				return;
			}
			manager.inGameChances++;
			if (manager.inGameChances < manager.interstitialsBeforeRepetition)
			{
				return;
			}
			manager.inGameChances = 0;
			MoPubNetwork.ShowAd(manager.adIdFullscreenInGame);
		}

		public static void ShowRewardedVideo()
		{
			if (!IsRewardedVideoReady())
			{
				Debug.Log("[AdManager] no rewarded video to show");
				if (RewardedVideoFailedToPlayEvent != null)
					RewardedVideoFailedToPlayEvent();
				return;
			}
			AdManagerBase<T> manager = Instance;
			MoPubNetwork.ShowAd(manager.RewardedAdUnit);
		}

		public static void DestroyBanner()
		{
			AdManagerBase<T> manager = Instance;
			if (manager.bannerShown)
			{
				MoPubNetwork.DestroyBanner(manager.adIdBanner);
				manager.bannerShown = false;
			}
		}

		/// <summary>
		/// Reachability is compared on each readiness poll; a change is reported once.
		/// </summary>
		private static void CheckNetworkState()
		{
			bool connected = Application.internetReachability != NetworkReachability.NotReachable;
			if (connected != networkConnected)
			{
				networkConnected = connected;
				if (NetworkStateChangedEvent != null)
					NetworkStateChangedEvent(connected);
			}
		}

		private bool IsInterstitialUnit(string adUnitId)
		{
			return interstitialsInitialized && (adUnitId == adIdFullscreenEntry || adUnitId == adIdFullscreenInGame);
		}

		private bool IsRewardedUnit(string adUnitId)
		{
			return videosInitialized && adUnitId == RewardedAdUnit;
		}

		private static void AdLoaded(string adUnitId)
		{
			AdManagerBase<T> manager = Instance;
			if (manager.IsRewardedUnit(adUnitId) && RewardedVideoReceivedEvent != null)
			{
				RewardedVideoReceivedEvent();
			}
		}

		private static void AdFailed(string adUnitId)
		{
			AdManagerBase<T> manager = Instance;
			if (manager.IsInterstitialUnit(adUnitId) && InterstitialReceiveFailedEvent != null)
			{
				InterstitialReceiveFailedEvent();
			}
			if (manager.IsRewardedUnit(adUnitId) && RewardedVideoReceiveFailedEvent != null)
			{
				RewardedVideoReceiveFailedEvent();
			}
		}

		private static void AdShown(string adUnitId)
		{
			AdManagerBase<T> manager = Instance;
			if (manager.IsRewardedUnit(adUnitId) && RewardedVideoShownEvent != null)
			{
				RewardedVideoShownEvent();
			}
		}

		/// <summary>
		/// After an ad closes, the next one of its unit is requested.
		/// </summary>
		private static void AdDismissed(string adUnitId)
		{
			AdManagerBase<T> manager = Instance;
			if (manager.IsInterstitialUnit(adUnitId))
			{
				if (InterstitialDismissedEvent != null)
					InterstitialDismissedEvent();
				MoPubNetwork.RequestAd(adUnitId, manager.testMode);
			}
			if (manager.IsRewardedUnit(adUnitId))
			{
				if (RewardedVideoDismissedEvent != null)
					RewardedVideoDismissedEvent();
				MoPubNetwork.RequestAd(adUnitId, manager.testMode);
			}
		}
	}
}
