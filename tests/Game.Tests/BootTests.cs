/*
 * Boot-flow tests drive the game through TestGame, Engine and Runner: each starts a scene on given
 * prefs, runs the engine, then checks the screen text, the loaded level, saved prefs or static
 * counters. TestGame.Restart with the prefs string that Start returned plays a later launch on the
 * same saved data. The tests cover the first-launch policy and tutorial path, the policy text
 * fetched through a local http_proxy port, the game counters after the debug overlay and after a
 * match, weekly reminders, and ad kinds left uninitialised.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Host;
using MIVEFEN.MoPub.Implementation;
using MIVEFEN.MoPubLib;
using Notifications;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void FirstLaunchWaitsOnThePolicyThenPlaysTheTutorialAndLaterLaunchesGoToTheMenu()
		{
			string prefs = TestGame.Start("Boot");
			Engine.Run(1);
			Assert.Contains("PolicyIntro:", Runner.Screen());
			// With no tap, five more units of running still leave Boot loaded; the launch moves on
			// to the tutorial only after PolicyClose is tapped.
			Engine.Run(5);
			Assert.Equal("Boot", Application.loadedLevelName);
			Assert.True(Runner.Tap("PolicyClose"));
			Engine.Run(1);
			Assert.Equal("Stadium01", Application.loadedLevelName);
			Assert.Equal(MatchInfo.GameMode.Tutorial, Global.matchInfo.gameMode);

			TestGame.Restart(prefs, "Boot");
			Engine.Run(1);
			Assert.Equal("Menu", Application.loadedLevelName);
			// Restarted on the same prefs, Boot now goes straight to Menu and numberLaunch reads
			// 2.
			Assert.Equal(2, PlayerPrefs.GetInt("numberLaunch"));

			// With the ads switched off there is no ad to wait for.
			AdManager200.DisableAds();
			TestGame.Restart(prefs, "Boot");
			Engine.Run(1);
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		/// <summary>
		/// The policy's text comes through the proxy setting, as the README starts the game: first
		/// with no server on the proxy's port, then with the policy server there, scrolled by drags.
		/// </summary>
		[Fact]
		public void PolicyStartShowsTheErrorWithNoServerAndTheServersParagraphsWithOne()
		{
			// Binding port 0 makes the system pick a free port, and stopping the listener at once
			// leaves nothing answering there, so the proxy set next points at a dead port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
			string prefs = TestGame.Start("Boot");
			Engine.Run(1);
			Assert.True(Runner.Tap("PolicyStart"));
			Assert.Contains("PolicyError: No internet connection.", Runner.Screen());

			Thread server = new Thread(delegate() { global::Program.Main(new string[] { port.ToString() }); });
			// A background thread does not keep the test process alive, so the server started here
			// does not block the process from exiting.
			server.IsBackground = true;
			server.Start();
			// There is no limit on this wait: it polls every 10 ms and ends only once a connection
			// to the port is accepted.
			while (!Answers(port))
			{
				Thread.Sleep(10);
			}
			// Restarting on the same prefs makes the policy fetch run again, now with the server
			// answering.
			TestGame.Restart(prefs, "Boot");
			Engine.Run(1);
			Assert.True(Runner.Tap("PolicyStart"));
			Engine.Run(1);
			string screen = Runner.Screen();
			Assert.DoesNotContain("PolicyError", screen);
			Assert.Contains("Paragraph(Clone): Privacy Policy", screen);
			Assert.Contains("Paragraph(Clone): This game collects no personal information", screen);

			// Dragged up, the window of paragraphs slides on to the fifth; dragged back, to the first.
			Assert.True(Runner.Drag("PolicyView", 0, 200));
			screen = Runner.Screen();
			Assert.DoesNotContain("Paragraph(Clone): Privacy Policy", screen);
			Assert.Contains("Paragraph(Clone): We may update this policy", screen);
			Assert.True(Runner.Drag("PolicyView", 0, -200));
			Assert.Contains("Paragraph(Clone): Privacy Policy", Runner.Screen());
		}

		/// <summary>
		/// Opens and at once disposes a TCP connection; a SocketException, such as a refused
		/// connection, gives false.
		/// </summary>
		static bool Answers(int port)
		{
			try
			{
				new TcpClient("127.0.0.1", port).Dispose();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		[Fact]
		public void DebugOverlayAddsAGameThatTheAdStepCountsOn()
		{
			// Starts with numberLaunch already at 2, as after an earlier launch.
			TestGame.Start("Menu", TestGame.Int("numberLaunch", 2));
			Runner.Options.debug = true;
			Engine.LoadScene("Menu");
			Engine.Run(1);
			Assert.True(Runner.Press("+1 InGameCount"));
			Assert.Contains("InGameCount: 1", Runner.Screen());
			Application.LoadLevel("Loader");
			Engine.Run(1);
			Assert.Equal("Menu", Application.loadedLevelName);
			// The counter reads 2: one game from the overlay's +1 button and one from the Loader
			// scene, which alone gives 1 in the test below.
			Assert.Equal(2, MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter);
		}

		[Fact]
		public void ReturnFromAMatchCountsTheGameAndGoesOnToTheMenu()
		{
			TestGame.Start("Loader", TestGame.Int("numberLaunch", 2));
			Engine.Run(1);
			Assert.Equal("Menu", Application.loadedLevelName);
			// Coming back through Loader adds one game to both the Rater and the MoPub session
			// counters.
			Assert.Equal(1, MIVEFEN.Rater.Implementation.SessionInfo.GameCounter);
			Assert.Equal(1, MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter);
		}

		[Fact]
		public void RemindersLandOnTheirWeekdaysAtFiveAtLeastFourHoursAhead()
		{
			TestGame.Start("Boot");
			// The schedule's entries are expected in this weekday order, each at 17:00.
			DayOfWeek[] days = { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Wednesday };
			Assert.Equal(4, LocalNotifications.schedule.Count);
			for (int i = 0; i < days.Length; i++)
			{
				ScheduledNotification reminder = LocalNotifications.schedule[i];
				TimeSpan ahead = reminder.fireTime - DateTime.Now;
				Assert.Equal(days[i], reminder.fireTime.DayOfWeek);
				Assert.Equal(new TimeSpan(17, 0, 0), reminder.fireTime.TimeOfDay);
				// Between 4 and 172 hours ahead, that is at least four hours and at most a week
				// plus four hours.
				Assert.InRange(ahead.TotalHours, 4, 7 * 24 + 4);
				// 7 * 24 * 3600 * 1000 = 604,800,000 ms, one week between repeats.
				Assert.Equal(7 * 24 * 3600 * 1000L, reminder.repeatMillis);
			}
		}

		[Fact]
		public void AdKindsNotInitialisedAreNeverReadyAndFailAtOnce()
		{
			TestGame.Start("Menu");
			Global.Init();
			int failures = 0;
			// The events are static, so the handler is removed in finally; otherwise it would stay
			// subscribed after this test, even when an assertion fails.
			Action failed = delegate { failures++; };
			AdManagerBase<AdManager200>.InterstitialReceiveFailedEvent += failed;
			AdManagerBase<AdManager200>.RewardedVideoFailedToPlayEvent += failed;
			try
			{
				Assert.False(AdManager200.Instance.ShouldWaitForAd());
				Assert.False(AdManager200.IsInterstitialReady());
				Assert.False(AdManager200.IsRewardedVideoReady());
				Assert.False(AdManager200.TryShowEntryInterstitial());
				AdManager200.ShowInGameInterstitial();
				AdManager200.ShowRewardedVideo();
				// One failure from the interstitial and one from the rewarded video, both raised
				// during the calls themselves, since the engine is not run in between.
				Assert.Equal(2, failures);
				Assert.False(MoPub.MoPubNetwork.IsAdReady("placeholder-fullscreen-entry"));
			}
			finally
			{
				AdManagerBase<AdManager200>.InterstitialReceiveFailedEvent -= failed;
				AdManagerBase<AdManager200>.RewardedVideoFailedToPlayEvent -= failed;
			}
		}
	}
}
