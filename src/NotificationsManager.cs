/*
 * Schedules four weekly repeating notifications when the object wakes. Set first removes every
 * existing notification, so calling it again replaces the schedule instead of adding to it. Each
 * weekday (Friday, Saturday, Sunday and Wednesday) gets the next 17:00 at least 4 hours away, with
 * ids 0 to 3, and repeats every 7 days from there.
 */
using System;
using MIVEFEN.Notifications.Internal;
using UnityEngine;

public class NotificationsManager : NotificationsBase<NotificationsManager>
{
	private void Awake()
	{
		this.Init();
	}

	public void Init()
	{
		base.InitInternal();
		this.Set();
	}

	public void Set()
	{
		base.RemoveAll(true);
		this.CreateNotificationNextWeekday(DayOfWeek.Friday, NotificationsManager.targetHour, 0);
		this.CreateNotificationNextWeekday(DayOfWeek.Saturday, NotificationsManager.targetHour, 1);
		this.CreateNotificationNextWeekday(DayOfWeek.Sunday, NotificationsManager.targetHour, 2);
		this.CreateNotificationNextWeekday(DayOfWeek.Wednesday, NotificationsManager.targetHour, 3);
	}

	private void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0)
	{
		DateTime dateTime = this.NearestDay(day, hour);
		// A time less than 4 hours ahead, or already past today, moves to next week. On Friday at
		// 15:00, today's 17:00 is 2 h away, so it moves to the following Friday. At 18:00 it is -1
		// h and moves as well.
		if ((dateTime - DateTime.Now).TotalHours < 4.0)
		{
			dateTime = dateTime.AddDays(7.0);
		}
		this.CreateNotification(dateTime, NotificationsManager.defaultLine1Title, NotificationsManager.defaultLine2Msg, id);
	}

	private void CreateNotification(DateTime date, string title, string message, int id = 0)
	{
		// 604800000 ms is 7 × 24 × 3600 × 1000, one week.
		base.SetRepeatingNotification(id, date, 604800000L, NotificationsManager.defaultPopupStatus, title, message);
	}

	private DateTime NearestDay(DayOfWeek dayOfWeek, int hour)
	{
		DateTime now = DateTime.Now;
		// Adding 7 before the modulo keeps the result between 0 and 6. For Friday (5) from Sunday
		// (0) it gives 5. For Sunday from Friday it gives (0 - 5 + 7) % 7 = 2. The same day gives
		// 0, meaning today.
		int days = (int)(dayOfWeek - now.DayOfWeek + 7) % 7;
		DateTime dateTime = now.AddDays(days);
		return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hour, 0, 0, 0, dateTime.Kind);
	}

	private static readonly int targetHour = 17;

	private static readonly string defaultPopupStatus = "Kick-Off Time!";

	private static readonly string defaultLine1Title = "Lace Up Your Boots";

	private static readonly string defaultLine2Msg = "Become a World Champion!";
}
