// Stand-in for the device's local notifications (the phone's notification scheduler) that
// NotificationsBase hands its notifications to. Written from that caller: it keeps the schedule
// and prints each entry; nothing is ever delivered.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Notifications
{
	public class ScheduledNotification
	{
		public int id;
		public DateTime fireTime;
		public long repeatMillis;
		public string status;
		public string title;
		public string content;
	}

	public static class LocalNotifications
	{
		public static List<ScheduledNotification> schedule = new List<ScheduledNotification>();

		/// <summary>
		/// A notification with an id already scheduled replaces the earlier one.
		/// </summary>
		public static void Schedule(int id, DateTime fireTime, long repeatMillis, string status, string title, string content)
		{
			schedule.RemoveAll(delegate(ScheduledNotification entry) { return entry.id == id; });
			ScheduledNotification notification = new ScheduledNotification();
			notification.id = id;
			notification.fireTime = fireTime;
			notification.repeatMillis = repeatMillis;
			notification.status = status;
			notification.title = title;
			notification.content = content;
			schedule.Add(notification);
			Console.WriteLine("[Notifications] #" + id + " " + fireTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " " + fireTime.DayOfWeek + ": " + title + (repeatMillis > 0 ? " (repeats every " + TimeSpan.FromMilliseconds(repeatMillis).TotalDays + " days)" : ""));
		}

		public static void CancelAll()
		{
			schedule.Clear();
			Console.WriteLine("[Notifications] all cancelled");
		}
	}
}
