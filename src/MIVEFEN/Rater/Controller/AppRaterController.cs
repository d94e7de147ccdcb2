using System;
using System.Collections.Generic;
using System.Text;
using MIVEFEN.ProjectPluginParameters;
using UnityEngine;

namespace MIVEFEN.Rater.Controller
{
	public enum ConditionOperator
	{
		GEqualThan
	}

	public enum RaterShowResult
	{
		Ok,
		UnknownTrigger,
		AlreadyRated,
		SkippedTooManyTimes,
		ConditionNotMet,
		WindowNotReady
	}

	public enum RaterResult
	{
		Later,
		Low,
		High,
		CameBackAfterHigh
	}

	/// <summary>
	/// What an analytics report of a rater answer carries.
	/// </summary>
	public class AppRaterAnalyticsEvent
	{
		public string category;
		public string action;

		public AppRaterAnalyticsEvent(string category, string action)
		{
			this.category = category;
			this.action = action;
		}
	}

	/// <summary>
	/// Decides when the app rater may open. Its triggers, skip limit and condition thresholds come
	/// from ParameterManager; the rater implementation supplies the getters and the window launch.
	/// </summary>
	public static class AppRaterController
	{
		private const string AnalyticsCategory = "AppRater";

		/// <summary>
		/// Skips after which the rater disables itself; 0 means skips are not counted.
		/// </summary>
		public static int maxSkipsToDisable;

		private static List<string> triggers = new List<string>();
		private static List<Condition> conditions = new List<Condition>();
		private static Func<bool> hasRatedFunc;
		private static Func<bool> hasSkippedTooMuchTimesFunc;
		private static Func<bool> windowReadinessGetter;
		private static Action launchAction;
		private static string configUrlOverride;

		private class Condition
		{
			public string key;
			public Func<int> getter;
			public int threshold;

			public bool Passes()
			{
				return getter() >= threshold;
			}
		}

		/// <summary>
		/// Reads the triggers ("apprater_triggers", comma separated) and the skip limit
		/// ("apprater_max_skips"), and forgets the conditions set before.
		/// </summary>
		public static void Init()
		{
			triggers.Clear();
			conditions.Clear();
			string[] triggerNames = ParameterManager.Instance.Get("apprater_triggers").Split(',');
			for (int i = 0; i < triggerNames.Length; i++)
			{
				triggers.Add(triggerNames[i].Trim());
			}
			maxSkipsToDisable = int.Parse(ParameterManager.Instance.Get("apprater_max_skips"));
		}

		public static void SetRaterHasRatedFunc(Func<bool> hasRated)
		{
			hasRatedFunc = hasRated;
		}

		public static void SetRaterHasSkippedTooMuchTimes(Func<bool> hasSkippedTooMuchTimes)
		{
			hasSkippedTooMuchTimesFunc = hasSkippedTooMuchTimes;
		}

		/// <summary>
		/// The condition passes while getter() is at least the threshold under key (op is
		/// GEqualThan, the one operator).
		/// </summary>
		public static void SetCondition(string key, Func<int> getter, ConditionOperator op)
		{
			Condition condition = new Condition();
			condition.key = key;
			condition.getter = getter;
			condition.threshold = int.Parse(ParameterManager.Instance.Get(key));
			conditions.Add(condition);
		}

		public static void SetRaterWindowReadinessGetter(Func<bool> windowReady)
		{
			windowReadinessGetter = windowReady;
		}

		public static void SetRaterLaunchAction(Action launch)
		{
			launchAction = launch;
		}

		public static void SetConfigUrlOverride(string urlOverride)
		{
			configUrlOverride = urlOverride;
		}

		public static RaterShowResult CanShowRaterForTrigger(string trigger)
		{
			if (!triggers.Contains(trigger))
			{
				return RaterShowResult.UnknownTrigger;
			}
			if (hasRatedFunc())
			{
				return RaterShowResult.AlreadyRated;
			}
			if (hasSkippedTooMuchTimesFunc())
			{
				return RaterShowResult.SkippedTooManyTimes;
			}
			for (int i = 0; i < conditions.Count; i++)
			{
				if (!conditions[i].Passes())
				{
					return RaterShowResult.ConditionNotMet;
				}
			}
			if (!windowReadinessGetter())
			{
				return RaterShowResult.WindowNotReady;
			}
			return RaterShowResult.Ok;
		}

		/// <summary>
		/// Launches the rater window when the trigger may show it. Returns whether it was launched.
		/// </summary>
		public static bool ShowAppRater(string trigger)
		{
			RaterShowResult result = CanShowRaterForTrigger(trigger);
			Debug.Log("[AppRater] " + trigger + ": " + result);
			if (result != RaterShowResult.Ok)
			{
				return false;
			}
			launchAction();
			return true;
		}

		public static AppRaterAnalyticsEvent GetAnalyticsEventFor(RaterResult result)
		{
			return new AppRaterAnalyticsEvent(AnalyticsCategory, result.ToString());
		}

		public static string GetDebugString()
		{
			StringBuilder text = new StringBuilder();
			text.Append("Config url override: ").Append(string.IsNullOrEmpty(configUrlOverride) ? "none" : configUrlOverride);
			text.Append("\nTriggers: ").Append(string.Join(", ", triggers.ToArray()));
			for (int i = 0; i < conditions.Count; i++)
			{
				Condition condition = conditions[i];
				text.Append("\n").Append(condition.key).Append(": ").Append(condition.getter()).Append(" >= ").Append(condition.threshold).Append(condition.Passes() ? " passes" : " fails");
			}
			text.Append("\nRated: ").Append(hasRatedFunc());
			text.Append("\nSkipped too many times: ").Append(hasSkippedTooMuchTimesFunc());
			text.Append("\nWindow ready: ").Append(windowReadinessGetter());
			return text.ToString();
		}
	}
}
