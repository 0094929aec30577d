/*
 * MonoBehaviour that listens for LocalizationChangedEvent only while enabled, adding itself in
 * OnEnable and removing itself in OnDisable. On destruction it removes its notification from
 * LocalNotificationService's static list.
 */
using Project.Events;
using UnityEngine;

namespace Project.Notifications
{
    public class LocalNotificationScheduler : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        private LocalNotification _notification;
        private LocalNotificationInfo _info;

        void IEventListener<LocalizationChangedEvent>.HandleEvent(LocalizationChangedEvent e)
        {

        }

        private void Awake()
        {

        }

        // Use this for initialization
        private void Start()
        {
        }

        private void OnEnable()
        {
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        private void OnDestroy()
        {
            // RemoveNotification skips a null argument, so this needs no check of its own.
            LocalNotificationService.RemoveNotification(_notification);
        }
    }
}
