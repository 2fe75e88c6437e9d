// Stand-in for the Android local-notification plugin (Velnotia.Notifications; LocalNotificationController schedules the reminder): builders by name, scheduled notifications are logged.
using System;
using System.Collections.Generic;

namespace Velnotia.Notifications
{
	public class Notification
	{
		public int Id { get; internal set; }
		public string Name { get; internal set; }
		public string LargeIcon { get; internal set; }
		public override string ToString() { return Name + " #" + Id + " (large icon " + (LargeIcon ?? "none") + ")"; }
	}

	public class NotificationBuilder
	{
		readonly Notification _n;

		public NotificationBuilder(int id, string title)
		{
			_n = new Notification { Id = id, Name = title };
		}

		public NotificationBuilder setLargeIcon(string icon) { _n.LargeIcon = icon; return this; }

		public Notification build()
		{
			return new Notification { Id = _n.Id, Name = _n.Name, LargeIcon = _n.LargeIcon };
		}
	}

	public static class AndroidNotifications
	{
		// The builders configured in the plugin's settings; the game uses only "reminder".
		static readonly Dictionary<string, Func<NotificationBuilder>> Builders = new Dictionary<string, Func<NotificationBuilder>>
		{
			{ "reminder", () => new NotificationBuilder(1, "reminder") },
		};

		public static NotificationBuilder GetNotificationBuilderByName(string name)
		{
			Func<NotificationBuilder> make;
			return name != null && Builders.TryGetValue(name, out make) ? make() : null;
		}

		public static void scheduleNotification(Notification notification)
		{
			Console.WriteLine("Notification scheduled: " + notification);
		}
	}
}
