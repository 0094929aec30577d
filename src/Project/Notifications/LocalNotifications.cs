/*
 * Defines the notification data object and an Android implementation that schedules it through
 * AndroidLocalNotificationCenter. Each scheduled notification takes the next counter value as its
 * platform id. A dictionary maps the notification object to that id, so notifications can be
 * cancelled one at a time or all together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Notifications
{
    public class LocalNotification
    {
        public int badgeNum;
        public string title = string.Empty;
        public string message = string.Empty;
        public LocalNotificationInterval repeatInterval;

        public DateTime scheduleTime = DateTime.Now;

        public void Schedule(DateTime sd)
        {
            scheduleTime = sd;
        }

        public void ScheduleFromDelay(double delayInSeconds)
        {
            scheduleTime = DateTime.Now.AddSeconds(delayInSeconds);
        }
    }

    internal class AndroidLocalNotificationServiceImpl : ILocalNotificationService
    {
        int _counter = 0;
        Dictionary<LocalNotification, int> _items = new Dictionary<LocalNotification, int>();

        public AndroidLocalNotificationServiceImpl()
        {

        }

        public void Init()
        {
            _counter = 0;
        }

        public void CancelAllNotifications()
        {
            foreach (int id in _items.Values)
            {
                AndroidLocalNotificationCenter.CancelNotification(id);
            }
            _items.Clear();
            // Resetting the counter with the clear means ids restart at 1 after a full cancel.
            _counter = 0;
        }

        public void ScheduleNotification(LocalNotification notification)
        {
            _counter++;
            int id = _counter;
            // The delay is the number of seconds from now until scheduleTime, truncated by the
            // cast: a time 90.7 seconds ahead gives 90, and a past time gives a negative value.
            AndroidLocalNotificationCenter.SendNotification(
            id,
            (long)(notification.scheduleTime - DateTime.Now).TotalSeconds,
            notification.title,
            notification.message,
            Color.white,
            true,
            false,
            true,
            String.Empty);
            // Dictionary.Add throws if the same notification object is scheduled twice without
            // being cancelled first.
            _items.Add(notification, id);
        }

        public void CancelNotification(LocalNotification notification)
        {
            int id = 0;
            if (_items.TryGetValue(notification, out id))
            {
                AndroidLocalNotificationCenter.CancelNotification(id);
                _items.Remove(notification);
            }
        }
    }
}
