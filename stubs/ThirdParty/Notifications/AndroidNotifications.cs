// Stand-in for the Android local-notification plugin (Velnotia.Notifications; LocalNotificationController schedules the reminder): builders by name, scheduled notifications are logged and kept in a list.
using System;
using System.Collections.Generic;

namespace Velnotia.Notifications
{
	public class Notification
	{
		public int Id { get; internal set; }
		public string Name { get; internal set; }
		public string Title { get; internal set; }
		public string Body { get; internal set; }
		public string LargeIcon { get; internal set; }
		public long DelayMilliseconds { get; internal set; }
		public override string ToString() { return Name + " #" + Id + " (large icon " + (LargeIcon ?? "none") + ")"; }
	}

	public class NotificationBuilder
	{
		readonly Notification _n;

		public NotificationBuilder(int id, string title, string body)
		{
			_n = new Notification { Id = id, Name = title, Title = title, Body = body };
		}

		public NotificationBuilder setLargeIcon(string icon) { _n.LargeIcon = icon; return this; }
		public NotificationBuilder setDelay(long milliseconds) { _n.DelayMilliseconds = milliseconds; return this; }

		public Notification build()
		{
			return new Notification { Id = _n.Id, Name = _n.Name, Title = _n.Title, Body = _n.Body, LargeIcon = _n.LargeIcon, DelayMilliseconds = _n.DelayMilliseconds };
		}
	}

	public static class AndroidNotifications
	{
		// The builders configured in the plugin's settings; the game uses only "reminder".
		static readonly Dictionary<string, Func<NotificationBuilder>> Builders = new Dictionary<string, Func<NotificationBuilder>>
		{
			{ "reminder", () => new NotificationBuilder(1, "reminder", "").setDelay(24L * 3600 * 1000) },
		};

		public static readonly List<Notification> Scheduled = new List<Notification>();

		public static NotificationBuilder GetNotificationBuilderByName(string name)
		{
			Func<NotificationBuilder> make;
			return name != null && Builders.TryGetValue(name, out make) ? make() : null;
		}

		public static void scheduleNotification(Notification notification)
		{
			Scheduled.RemoveAll(n => n.Id == notification.Id);
			Scheduled.Add(notification);
			Console.WriteLine("Notification scheduled: " + notification);
		}
	}
}
