/*
 * Holds the rater logic shared by any component type T that derives from it. It keeps one
 * singleton instance per T, stores in PlayerPrefs whether the player has rated and how often they
 * skipped, and wires the subclass's getters and window actions into AppRaterController. A subclass
 * calls the protected Init once; Init loads saved state before registering callbacks, so the
 * controller's rated and skip checks see it. Prompt outcomes arrive through NoAction, LowAction
 * and HighAction, each of which reports an analytics event. A High outcome opens the review link
 * and, when the app resumes, reports the player's return.
 */
using System;
using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.ProjectPluginParameters;

namespace MIVEFEN.Rater.Standard
{
	/// <summary>
	/// This class is a base class for any app rater implementation. It contains all neccessary logic to make AppRater work.
	/// Call methods: <c>Show(trigger)</c>, <c>NoAction()</c>, <c>LowAction()</c>, <c>HighAction()</c>.
	/// </summary>
	public abstract class StandardRaterBase<T> : MonoBehaviour where T : StandardRaterBase<T>
	{
		#region Fields

		private const string PrefsKey = "Rater";
		private const string SkippedTimesPrefsKey = "RaterSkips";
		/// <summary>
		/// Value stored in skips once the skip limit is reached; HasSkippedTooMuchTimes tests for
		/// exactly this value.
		/// </summary>
		private const int DisabledBySkipsValue = -1;

		private static T instance;

		private bool rated;
		private int skips;
		/// <summary>
		/// Set by HighAction and cleared on the next resume; it is never saved, so it does not
		/// survive a restart.
		/// </summary>
		private bool ratedHighAndMinimized;

		private RaterResult result;
		private Action<string, string> analyticsAction;

		#endregion

		#region Properties

		/// <summary>
		/// Lazily builds a persistent StandardRater object with a T component when none is set.
		/// Unity's null test also treats a destroyed instance as missing, so one is rebuilt in that
		/// case.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (!instance) 
				{
					instance = CreateNew ();
				}
				return instance;
			}
		}

		int MaxSkips
		{
			get { return AppRaterController.maxSkipsToDisable; }
		}

		string ReviewUrl
		{
			get { return ParameterManager.Instance.Get("apprater_link"); }
		}

		#endregion

		/// <summary>
		/// Abstract method that should be implemented in the child classes to initialize the rater
		/// </summary>
		public abstract void Init();

		#region Private & Protected Methods

		private static T CreateNew()
		{
			var gameObject = new GameObject("StandardRater");
			DontDestroyOnLoad(gameObject);
			return gameObject.AddComponent<T>();
		}

		protected static void OverrideInstance(T instance)
		{
			StandardRaterBase<T>.instance = instance;
		}

		protected void Init(Func<int> sessionGetter, Func<int> gameCounterGetter, Func<int> gameBalanceGetter, Func<int> wonInARowGetter, Func<bool> canLaunchWindowFunc, Action launchWindowAction)
		{
			Load();

			AppRaterController.Init ();
			AppRaterController.SetRaterHasRatedFunc (HasRatedAlready);
			AppRaterController.SetRaterHasSkippedTooMuchTimes (HasSkippedTooMuchTimes);
			// Each getter is registered under its parameter key with the GEqualThan operator.
			AppRaterController.SetCondition ("apprater_cond_gamesession", sessionGetter, ConditionOperator.GEqualThan);
			AppRaterController.SetCondition ("apprater_cond_game_counter", gameCounterGetter, ConditionOperator.GEqualThan);
			AppRaterController.SetCondition ("apprater_cond_minimum_game_balance", gameBalanceGetter, ConditionOperator.GEqualThan);
			AppRaterController.SetCondition ("apprater_cond_minimum_win_in_row", wonInARowGetter, ConditionOperator.GEqualThan);
			AppRaterController.SetRaterWindowReadinessGetter (canLaunchWindowFunc);
			AppRaterController.SetRaterLaunchAction (launchWindowAction);
		}

		public void SetAnalyticsAction(Action<string, string> analyticsAction)
		{
			this.analyticsAction = analyticsAction;
		}

		protected void SetParent(Transform parent)
		{
			this.transform.parent = parent;
		}

		public bool CanShow (string trigger)
		{
			return AppRaterController.CanShowRaterForTrigger (trigger) == RaterShowResult.Ok;
		}

		public bool Show(string trigger)
		{
			return AppRaterController.ShowAppRater (trigger);
		}

		/// <summary>
		/// Skips are counted and saved only when MaxSkips is positive. With MaxSkips 3, for
		/// example, skips goes 1, then 2, and on reaching 3 it becomes -1, so
		/// HasSkippedTooMuchTimes turns true.
		/// </summary>
		public void NoAction ()
		{
			ReportToAnalytics (RaterResult.Later);
			if (MaxSkips > 0)
			{
				++skips;
				if (skips >= MaxSkips)
				{
					skips = DisabledBySkipsValue;
				}
				Save ();				
			}
		}

		public void LowAction ()
		{
			rated = true;
			ReportToAnalytics (RaterResult.Low);
			Save ();
		}

		public void HighAction ()
		{
			rated = true;
			ReportToAnalytics (RaterResult.High);
			// Set before the URL opens, because leaving for the review page pauses the app and the
			// later resume is what reports the return.
			ratedHighAndMinimized = true;
			OpenReviewURL ();
			Save ();
		}

		bool HasRatedAlready ()
		{
			return rated;
		}

		bool HasSkippedTooMuchTimes()
		{
			return skips == DisabledBySkipsValue;
		}

		void OpenReviewURL ()
		{
			Application.OpenURL (GetReviewUrl ());
		}

		void ReportToAnalytics (RaterResult result)
		{
			// Does nothing when no analytics action was set or when the controller has no event
			// for this result.
			if (analyticsAction != null)
			{
				var analyticsEvent = AppRaterController.GetAnalyticsEventFor (result);
				if (analyticsEvent != null)
				{
					analyticsAction (analyticsEvent.category, analyticsEvent.action);					
				}
			}
		}

		string GetReviewUrl()
		{
			string url = string.Empty;
			url = ReviewUrl;
			return url;
		}

		void Save()
		{
			// rated is stored as 1 or 0; Load treats any other value, or a missing key, as not
			// rated.
			PlayerPrefs.SetInt(PrefsKey, rated ? 1 : 0);
			PlayerPrefs.SetInt(SkippedTimesPrefsKey, skips);
			PlayerPrefs.Save();
		}

		void Load()
		{
			rated = PlayerPrefs.GetInt(PrefsKey) == 1;
			skips = PlayerPrefs.GetInt(SkippedTimesPrefsKey, 0);
		}

		public void SetConfigUrlOverride(string urlOverride)
		{
			AppRaterController.SetConfigUrlOverride (urlOverride);
		}

		public RaterShowResult GetDebugResultForTrigger(string trigger)
		{
			return AppRaterController.CanShowRaterForTrigger (trigger);
		}

		public string GetDebugString()
		{
			// The skip part reads "Disabled (3)" after the limit, "2/3" while counting, or "Not
			// used" when MaxSkips is not positive.
			return AppRaterController.GetDebugString () + "\nSkips to disable: " +
				(HasSkippedTooMuchTimes () ? "Disabled (" + MaxSkips + ")" : 
					(MaxSkips > 0 ? (skips.ToString() + "/" + MaxSkips) : "Not used"));
		}

		private static string GetTag()
		{
			return "[StandardRater] ";
		}

		void OnApplicationPause(bool paused)
		{
			// if application pauses means that player has minimized app.
			// So we should report action only when game was already resumed
			if (!paused) 
			{
				if (ratedHighAndMinimized) 
				{
					ReportToAnalytics (RaterResult.CameBackAfterHigh);
				}
				ratedHighAndMinimized = false;
			}
		}

		#endregion
	}
}
