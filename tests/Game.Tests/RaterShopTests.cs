/*
 * Covers the app rater, the coin shop and the rewarded video, each through the menu and the rater,
 * billing and ad managers. These classes keep static state across tests, so ClearEvents drops
 * handlers on a class's static delegate fields, PlayedGames sets the session's counters directly,
 * and the billing switch and the ad manager's settings are put back in finally blocks. StartRater
 * starts the menu and sets the counters so Show can open the window straight away. Results are
 * read from the windows, the currency, PlayerPrefs and the logged analytics events.
 */
using System;
using System.Reflection;
using Host;
using MIVEFEN.MoPub.Implementation;
using MIVEFEN.MoPubLib;
using MIVEFEN.ProjectPluginParameters;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Implementation;
using Unibill;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RaterShopTests
	{
		/// <summary>
		/// The one trigger the rater knows; "show_apprater_2" is reported as unknown.
		/// </summary>
		const string Trigger = "show_apprater_1";

		/// <summary>
		/// Drops the handlers that objects of earlier tests left on a class's static events.
		/// </summary>
		static void ClearEvents(Type type)
		{
			// A field-like static event keeps its handlers in a private static delegate field, so
			// nulling it unsubscribes all; without FlattenHierarchy only fields declared on the
			// given type are cleared.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			{
				if (typeof(Delegate).IsAssignableFrom(field.FieldType))
				{
					field.SetValue(null, null);
				}
			}
		}

		/// <summary>
		/// A later game of the session: the rater's conditions hold once one more game is counted.
		/// </summary>
		static void PlayedGames(int games)
		{
			// The threshold is crossed by the next counted game: 1 then a match stays shut, 2 then
			// a match opens the window.
			MIVEFEN.Rater.Implementation.SessionInfo.GameCounter = games;
			MIVEFEN.Rater.Implementation.SessionInfo.GameBalance = 3;
		}

		static RaterManager StartRater()
		{
			TestGame.Start("Menu", TestGame.Int("numberLaunch", 1));
			Engine.Run(0.1f);
			// Set after the menu has loaded, so the conditions already hold for the direct Show
			// calls.
			PlayedGames(3);
			return TestGame.Find<RaterManager>();
		}

		[Fact]
		public void RaterOpensAfterAMatchOnceTheConditionsHoldAndStaysShutAfterARating()
		{
			// Loading through the Loader counts one match before the Menu comes up.
			string prefs = TestGame.Start("Loader", TestGame.Int("numberLaunch", 2));
			PlayedGames(1);
			Engine.Run(1);
			RaterManager rater = TestGame.Find<RaterManager>();
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.False(rater.raterWindow.activeSelf);

			TestGame.Restart(prefs, "Loader");
			PlayedGames(2);
			Engine.Run(1);
			rater = TestGame.Find<RaterManager>();
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(rater.raterWindow.activeSelf);
			Assert.True(Runner.Tap("RateHigh"));
			Assert.True(rater.thanksWindow.activeSelf);
			// The store page pauses the game; the player's return on the next frame is reported once.
			int count = GoogleAnalyticsV4.instance.events.Count;
			// The last two events are the high rating and then the return from the store page.
			GoogleAnalyticsV4.LoggedEvent reported = GoogleAnalyticsV4.instance.events[count - 2];
			Assert.Equal("AppRater High", reported.category + " " + reported.action);
			Assert.Equal("CameBackAfterHigh", GoogleAnalyticsV4.instance.events[count - 1].action);

			TestGame.Restart(prefs, "Loader");
			PlayedGames(2);
			Engine.Run(1);
			rater = TestGame.Find<RaterManager>();
			Assert.False(rater.raterWindow.activeSelf);
			// Once rated, the window stays shut on later launches even with the conditions met.
			Assert.Equal(RaterShowResult.AlreadyRated, rater.GetDebugResultForTrigger(Trigger));
		}

		[Fact]
		public void UnpaidPurchaseShowsPaymentErrorAndAPaidOneAddsCoinsAndSwitchesAdsOff()
		{
			// Handlers left by shop objects of earlier tests would otherwise also react to these
			// purchases.
			ClearEvents(typeof(Unibiller));
			TestGame.Start("Menu");
			Engine.Run(1);
			Assert.True(Runner.Tap("ShopButton"));
			Engine.Run(0.1f);

			Assert.True(Runner.Tap("Pack1"));
			// With payments refused, the pack shows an error for under three seconds and adds no
			// coins.
			Assert.Contains("IndicatorTitle: Payment error", Runner.Screen());
			Assert.Equal(0, Global.Currency);
			Engine.Run(3);
			Assert.DoesNotContain("Payment error", Runner.Screen());

			Unibiller.paymentsAccepted = true;
			try
			{
				Assert.True(Runner.Tap("Pack2"));
			}
			finally
			{
				// Reset even when the tap throws, so later tests still see refused payments.
				Unibiller.paymentsAccepted = false;
			}
			Assert.Equal(5999, Global.Currency);
			Assert.Contains("ShopCoins: 5999", Runner.Screen());
			// A paid pack also switches ads off and stores that as MoPubAdsDisabled 1.
			Assert.False(AdManager200.Instance.AdsEnabled);
			Assert.Equal(1, PlayerPrefs.GetInt("MoPubAdsDisabled"));
		}

		[Fact]
		public void WatchedRewardedVideoGivesFiftyCoinsAndTheRewardPopup()
		{
			ClearEvents(typeof(AdManagerBase<AdManager200>));
			TestGame.Start("Boot", TestGame.Int("numberLaunch", 1), TestGame.Int("smigielko", 1));
			try
			{
				ParameterManager settings = ParameterManager.Instance;
				// Ad units are read from ParameterManager; the parameterless Init in finally puts
				// the manager back for later tests.
				AdManager200.Instance.Init(2, settings.Get("ads_mopub_fs_entry"), settings.Get("ads_mopub_fs_ingame"), settings.Get("ads_mopub_fs_video"), string.Empty, string.Empty, true, false, false, true);
				Engine.Run(1);
				Assert.Equal("Menu", Application.loadedLevelName);
				Engine.Run(2);
				InstantVideo video = GameObject.Find("VideoButton").GetComponent<InstantVideo>();
				Assert.True(video.shown);
				ShineAdColony shine = video.GetComponentInChildren<ShineAdColony>();
				Assert.True(shine.started);
				// The ad came on a later frame, after the shop's button listened: it comes up in the shop.
				InstantVideoTop top = GameObject.Find("ShopVideoButton").GetComponent<InstantVideoTop>();
				Assert.True(Runner.Tap("ShopButton"));
				Engine.Run(2);
				// The shop's video button has slid to its offset and the shine has moved.
				Assert.Equal(top.yMoveOffset, top.transform.localPosition.y, 0);
				Assert.NotEqual(0f, shine.shine.localPosition.x);
				Runner.Back();

				Assert.True(Runner.Tap("VideoButton"));
				// A watched video adds 50 coins and opens the reward popup, which Back closes.
				Assert.Equal(50, Global.Currency);
				Assert.Contains("RewardText: You got 50 coins!", Runner.Screen());
				Runner.Back();
				Assert.DoesNotContain("RewardText", Runner.Screen());
			}
			finally
			{
				AdManager200.Instance.Init();
			}
		}

		[Fact]
		public void RatingLaterMaxSkipsTimesDisablesTheRaterForGood()
		{
			RaterManager rater = StartRater();
			Assert.Equal(3, AppRaterController.maxSkipsToDisable);
			// Three "later" taps use up maxSkipsToDisable; the next Show fails and "RaterSkips" is
			// stored as -1.
			for (int i = 0; i < AppRaterController.maxSkipsToDisable; i++)
			{
				Assert.True(rater.Show(Trigger));
				Assert.True(Runner.Tap("RateLater"));
				Assert.False(rater.raterWindow.activeSelf);
			}
			Assert.False(rater.Show(Trigger));
			Assert.Equal(RaterShowResult.SkippedTooManyTimes, rater.GetDebugResultForTrigger(Trigger));
			Assert.Equal(-1, PlayerPrefs.GetInt("RaterSkips"));
		}

		[Fact]
		public void OpenWindowIsNotLaunchedAgainAndAnUnknownTriggerNeverOpensIt()
		{
			RaterManager rater = StartRater();
			Assert.Equal(RaterShowResult.UnknownTrigger, rater.GetDebugResultForTrigger("show_apprater_2"));
			Assert.True(rater.Show(Trigger));
			// While the window is open, a second Show reports WindowNotReady and returns false.
			Assert.Equal(RaterShowResult.WindowNotReady, rater.GetDebugResultForTrigger(Trigger));
			Assert.False(rater.Show(Trigger));
		}
	}
}
