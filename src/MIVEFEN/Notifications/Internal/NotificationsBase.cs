using System;
using Notifications;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal
{
	/// <summary>
	/// Base of a scene's local notifications: it makes Notification objects and hands them to the
	/// device's scheduler.
	/// </summary>
	public abstract class NotificationsBase<T> : MonoBehaviour where T : NotificationsBase<T>
	{
		/// <summary>
		/// The device's scheduler needs no setting up, and nothing is kept here.
		/// </summary>
		protected void InitInternal()
		{
		}

		/// <summary>
		/// alsoScheduled cancels every notification the device holds, including those of earlier
		/// launches.
		/// </summary>
		protected void RemoveAll(bool alsoScheduled)
		{
			if (alsoScheduled)
			{
				LocalNotifications.CancelAll();
			}
		}

		protected void SetRepeatingNotification(int id, DateTime timeToFire, long millisToRepeat, string status, string title, string content)
		{
			Notification notification = new Notification(id, id.ToString(), timeToFire, millisToRepeat, status, title, content);
			LocalNotifications.Schedule(notification.Id, notification.TimeToFire, notification.MillisToRepeat, notification.Status, notification.Title, notification.Content);
		}
	}
}
