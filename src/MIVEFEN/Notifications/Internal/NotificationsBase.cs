using System;
using System.Collections.Generic;
using Notifications;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal
{
	/// <summary>
	/// Base of a scene's local notifications: it makes Notification objects and hands them to the
	/// device's scheduler, keeping those it set this run.
	/// </summary>
	public abstract class NotificationsBase<T> : MonoBehaviour where T : NotificationsBase<T>
	{
		protected List<Notification> notifications;

		protected void InitInternal()
		{
			notifications = new List<Notification>();
		}

		/// <summary>
		/// Forgets the notifications set this run; alsoScheduled also cancels every one the device
		/// holds, including those of earlier launches.
		/// </summary>
		protected void RemoveAll(bool alsoScheduled)
		{
			notifications.Clear();
			if (alsoScheduled)
			{
				LocalNotifications.CancelAll();
			}
		}

		protected void SetRepeatingNotification(int id, DateTime timeToFire, long millisToRepeat, string status, string title, string content)
		{
			Notification notification = new Notification(id, id.ToString(), timeToFire, millisToRepeat, status, title, content);
			notifications.Add(notification);
			LocalNotifications.Schedule(notification.Id, notification.TimeToFire, notification.MillisToRepeat, notification.Status, notification.Title, notification.Content);
		}
	}
}
