/*
 * Data holder for one scheduled local notification. It carries an id, fire time, repeat interval,
 * texts, vibration and sound. Optional constructor arguments default to 0, null or false.
 */
using System;

namespace MIVEFEN.Notifications.Internal
{
	public class Notification
	{
		public Notification(int id, string idString, DateTime timeToFire, long millisToRepeat = 0L, string status = null, string title = null, string content = null, bool vibrate = false, string customSoundId = null)
		{
			this.Id = id;
			this.IdString = idString;
			this.TimeToFire = timeToFire;
			this.MillisToRepeat = millisToRepeat;
			this.Status = status;
			this.Title = title;
			this.Content = content;
			this.Vibrate = vibrate;
			this.CustomSoundId = customSoundId;
		}

		public int Id { get; set; }

		public string IdString { get; set; }

		public DateTime TimeToFire { get; set; }

		/// <summary>
		/// Repeat interval in milliseconds; NotificationsManager passes 604800000, which is one
		/// week.
		/// </summary>
		public long MillisToRepeat { get; set; }

		public string Status { get; set; }

		public string Title { get; set; }

		public string Content { get; set; }

		public bool Vibrate { get; set; }

		public string CustomSoundId { get; set; }
	}
}
