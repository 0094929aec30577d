/*
 * Asset listing named delays in days, hours and minutes. GetDayNotificationTime turns the entry at
 * an index into a TimeSpan with zero seconds, so 1, 2, 30 gives 1.02:30:00.
 */
using System;
using UnityEngine;

namespace Project.Notifications
{
    public class LocalDailyNotificationsInfo : ScriptableObject
    {
        [Serializable]
        public class NotificationTimers
        {
            public string Name;
            public int Days;
            public int Hours;
            public int Minutes;
        }

        public NotificationTimers[] NotificationsDelay;

        public TimeSpan GetDayNotificationTime(int index)
        {
            return new TimeSpan(NotificationsDelay[index].Days, NotificationsDelay[index].Hours, NotificationsDelay[index].Minutes, 0);
        }
    }
}
