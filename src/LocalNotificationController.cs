/*
 * On start, asks the notification library for the builder registered as "reminder", sets its large
 * icon, builds the notification and schedules it. If no builder is found under that name, nothing
 * is scheduled.
 */
using Velnotia.Notifications;
using UnityEngine;

public class LocalNotificationController : MonoBehaviour
{
    void Start()
    {
        Velnotia.Notifications.NotificationBuilder builder = Velnotia.Notifications.AndroidNotifications.GetNotificationBuilderByName("reminder");
        if (builder != null)
        {
            builder.setLargeIcon("ic_launcher");
       
            Velnotia.Notifications.Notification notif = builder.build();
            Velnotia.Notifications.AndroidNotifications.scheduleNotification(notif);
        }
    }
}
