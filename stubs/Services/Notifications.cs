// Stand-in for the Simple Android Notifications plug-in, not its code: nothing reaches a device;
// each scheduled notification is kept and logged until CancelAll.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        public static readonly List<(TimeSpan delay, string title, string message, NotificationIcon icon)> scheduled =
            new List<(TimeSpan, string, string, NotificationIcon)>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            scheduled.Add((delay, title, message, smallIcon));
            Debug.Log("Notification in " + delay + ": " + title + ": " + message);
        }

        public static void CancelAll()
        {
            scheduled.Clear();
            Debug.Log("Notifications: all cancelled");
        }
    }
}
