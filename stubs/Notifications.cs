// Stand-in for Area730's Android notifications plug-in (the phone's notification service): scheduled notifications are kept in a list.
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string title;
        public string text;
        public string ticker;
        public int defaults;
        public bool alertOnlyOnce;
        public int delay;
        public bool repeating;
        public bool autoCancel;
        public string color;
        public int interval;
    }

    public class NotificationBuilder
    {
        private readonly Notification _notification = new Notification();

        public NotificationBuilder(int id, string title, string text)
        {
            _notification.id = id;
            _notification.title = title;
            _notification.text = text;
        }

        public NotificationBuilder setTicker(string ticker)
        {
            _notification.ticker = ticker;
            return this;
        }

        public NotificationBuilder setDefaults(int defaults)
        {
            _notification.defaults = defaults;
            return this;
        }

        public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce)
        {
            _notification.alertOnlyOnce = alertOnlyOnce;
            return this;
        }

        public NotificationBuilder setDelay(int delay)
        {
            _notification.delay = delay;
            return this;
        }

        public NotificationBuilder setRepeating(bool repeating)
        {
            _notification.repeating = repeating;
            return this;
        }

        public NotificationBuilder setAutoCancel(bool autoCancel)
        {
            _notification.autoCancel = autoCancel;
            return this;
        }

        public NotificationBuilder setColor(string color)
        {
            _notification.color = color;
            return this;
        }

        public NotificationBuilder setInterval(int interval)
        {
            _notification.interval = interval;
            return this;
        }

        public Notification build()
        {
            return _notification;
        }
    }

    public static class AndroidNotifications
    {
        public static List<Notification> Scheduled = new List<Notification>();

        public static void scheduleNotification(Notification notification)
        {
            Scheduled.Add(notification);
            Debug.Log("[Notifications] scheduled #" + notification.id + " \"" + notification.title + "\" in " + notification.delay + " ms: " + notification.text);
        }

        public static void clearAll()
        {
            Scheduled.Clear();
        }
    }
}
