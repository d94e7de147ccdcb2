// Stand-in for the MoPub ad network SDK that AdManagerBase asks for the ad kinds it initialises.
// Written from its caller: a requested ad unit is loaded on the next frame, a shown ad reports
// itself shown and then dismissed, and a banner is only put up and taken down. Each step prints
// one line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoPub
{
	public static class MoPubNetwork
	{
		/// <summary>An ad of this unit is loaded and ready to show.</summary>
		public static event Action<string> AdLoadedEvent;
		/// <summary>This unit could not give an ad (no unit id, or shown while not loaded).</summary>
		public static event Action<string> AdFailedEvent;
		public static event Action<string> AdShownEvent;
		public static event Action<string> AdDismissedEvent;

		private static List<string> readyAdUnits = new List<string>();

		/// <summary>
		/// A unit with an id is loaded and reported on the next frame, as the network answers later.
		/// </summary>
		public static void RequestAd(string adUnitId, bool testMode)
		{
			if (string.IsNullOrEmpty(adUnitId))
			{
				Console.WriteLine("[MoPub] request failed: no ad unit id");
				if (AdFailedEvent != null)
					AdFailedEvent(adUnitId);
				return;
			}
			Engine.NextFrame(delegate
			{
				if (!readyAdUnits.Contains(adUnitId))
				{
					readyAdUnits.Add(adUnitId);
				}
				Console.WriteLine("[MoPub] ad ready: " + adUnitId + (testMode ? " (test ad)" : ""));
				if (AdLoadedEvent != null)
					AdLoadedEvent(adUnitId);
			});
		}

		public static bool IsAdReady(string adUnitId)
		{
			return readyAdUnits.Contains(adUnitId);
		}

		/// <summary>
		/// Shows the loaded ad of this unit: it is used up, reported shown, then dismissed.
		/// </summary>
		public static void ShowAd(string adUnitId)
		{
			if (!readyAdUnits.Remove(adUnitId))
			{
				Console.WriteLine("[MoPub] show failed, no ad loaded: " + adUnitId);
				if (AdFailedEvent != null)
					AdFailedEvent(adUnitId);
				return;
			}
			Console.WriteLine("[MoPub] ad shown and dismissed: " + adUnitId);
			if (AdShownEvent != null)
				AdShownEvent(adUnitId);
			if (AdDismissedEvent != null)
				AdDismissedEvent(adUnitId);
		}

		public static void ShowBanner(string adUnitId)
		{
			Console.WriteLine("[MoPub] banner shown: " + adUnitId);
		}

		public static void DestroyBanner(string adUnitId)
		{
			Console.WriteLine("[MoPub] banner destroyed: " + adUnitId);
		}
	}
}
