/*
 * Lazily loaded settings asset holding the local notification info and an hour count. The first
 * read of current loads the resource named NotificationSettings and, if none exists, creates a
 * blank in-memory instance, caching whichever it got.
 */
using UnityEngine;
using Project.Analytics;
namespace Project.Notifications
{
    public class NotificationSettings : ScriptableObject
    {
        private static NotificationSettings _current = null;

        public static NotificationSettings current
        {
            get
            {
                if (_current == null)
                {
                    _current = Resources.Load<NotificationSettings>("NotificationSettings");
                }
                if (_current == null)
                {
                    _current = ScriptableObject.CreateInstance<NotificationSettings>();
                }
                return _current;
            }
        }
        
        [Header("Local Notifications")]
        public LocalNotificationInfo notificationInfo;

        public int scheduleHours;
    }
}
