// Stand-in for the Google Analytics V4 plugin the rater reports its answers to. Written from that
// caller: it prints each event and keeps it; nothing is sent anywhere.
using System;
using System.Collections.Generic;

public class GoogleAnalyticsV4
{
	public class LoggedEvent
	{
		public string category;
		public string action;
		public string label;
		public long value;
	}

	private static GoogleAnalyticsV4 sharedInstance;

	public List<LoggedEvent> events = new List<LoggedEvent>();

	public static GoogleAnalyticsV4 instance
	{
		get
		{
			if (sharedInstance == null)
			{
				sharedInstance = new GoogleAnalyticsV4();
			}
			return sharedInstance;
		}
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		LoggedEvent loggedEvent = new LoggedEvent();
		loggedEvent.category = category;
		loggedEvent.action = action;
		loggedEvent.label = label;
		loggedEvent.value = value;
		events.Add(loggedEvent);
		Console.WriteLine("[Analytics] " + category + " / " + action + " / " + label + " / " + value);
	}
}
