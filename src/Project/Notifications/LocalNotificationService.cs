/*
 * Singleton MonoBehaviour that keeps a static list of LocalNotification objects and forwards
 * cancellation to a platform service object. The first instance to wake becomes the survivor and
 * persists across scene loads, and later ones remove themselves. AddNotification creates and
 * records a notification, while RemoveNotification and RemoveAllNotifications drop entries.
 * CancelAllNotifications reaches the platform service only through the surviving instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Notifications
{
    public sealed class LocalNotificationService : MonoBehaviour
    {
        static LocalNotificationService _instance = null;
        /// <summary>
        /// The list is static, so AddNotification and RemoveNotification work before any instance
        /// exists. It is cleared when the surviving instance is destroyed, not when a rejected duplicate is.
        /// </summary>
        static List<LocalNotification> _notifications = new List<LocalNotification>();

        ILocalNotificationService _serviceImpl;

        void Awake()
        {
            if (_instance != null && _instance != this)
            {
                // Destroy(this) removes only this component, not its GameObject.
                Destroy(this);
            }
            else
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
        }

        void Start()
        {
        }

        void OnApplicationFocus(bool focused)
        {
        }

        void cancelNotifications()
        {
            Debug.Log("LocalNotificationService.Cancel()");
            if (_serviceImpl != null)
            {
                _serviceImpl.CancelAllNotifications();
            }
        }

        void scheduleNotifications()
        {
        }
        
        void OnDestroy()
        {
            if (this == _instance) { _notifications.Clear(); _instance = null; }
        }

        public static LocalNotification AddNotification()
        {
            LocalNotification notification = new LocalNotification();
            // Every call adds a new object; the caller keeps it to pass back to RemoveNotification
            // later.
            _notifications.Add(notification);
            return notification;
        }

        public static void RemoveNotification(LocalNotification notification)
        {
            if (notification != null)
            {
                _notifications.Remove(notification);
            }
        }

        public static void RemoveAllNotifications()
        {
            _notifications.Clear();
        }

        public static void CancelAllNotifications()
        {
            // With no surviving instance, or one whose platform service is null, nothing is
            // cancelled.
            if (_instance != null)
            {
                _instance.cancelNotifications();
            }
        }
    }
}
