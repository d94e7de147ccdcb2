using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the host on a fresh prefs file with the game's static state back to a first launch.
	/// </summary>
	public static class TestGame
	{
		/// <summary>
		/// The run's one prefs file, written afresh by each test and deleted when the run ends.
		/// </summary>
		static readonly string path = NewPrefsFile();

		static string NewPrefsFile()
		{
			string file = Path.GetTempFileName();
			System.AppDomain.CurrentDomain.ProcessExit += delegate { File.Delete(file); };
			return file;
		}

		public static string Start(string scene, params string[] prefs)
		{
			File.WriteAllLines(path, prefs);
			Restart(path, scene);
			return path;
		}

		/// <summary>
		/// A later launch on the same prefs file.
		/// </summary>
		public static void Restart(string path, string scene)
		{
			Global.initialized = false;
			Global.matchInfo = null;
			Global.championship = null;
			Global.adShownThisTime = false;
			foreach (Achievement[] group in new Achievement[][] { AchievementsController.penalty, AchievementsController.challenge, AchievementsController.other })
			{
				foreach (Achievement achievement in group)
				{
					achievement.IsUnlocked = false;
				}
			}
			AchievementsController.isUnlocking = false;
			MIVEFEN.Rater.Implementation.SessionInfo.GameCounter = 0;
			MIVEFEN.Rater.Implementation.SessionInfo.GameBalance = 0;
			MIVEFEN.Rater.Implementation.SessionInfo.WonInARow = 0;
			MIVEFEN.MoPub.Implementation.SessionInfo.GameCounter = 0;
			HostOptions options = new HostOptions();
			options.prefsPath = path;
			options.scene = scene;
			Runner.Start(options);
		}

		/// <summary>
		/// A saved int as the prefs file holds it, for a test's starting state.
		/// </summary>
		public static string Int(string key, int value)
		{
			return key + "\ti:" + value;
		}

		public static T Find<T>() where T : Object
		{
			return Object.FindObjectOfType<T>();
		}
	}
}
