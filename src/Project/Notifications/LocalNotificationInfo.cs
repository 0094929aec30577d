using System;
using UnityEngine;

namespace Project.Notifications
{
    public class LocalNotificationInfo : ScriptableObject
    {
        public String title;
        public String[] messages;

        public string CurrentMessage;

        /// <summary>
        /// Each read picks a new message and stores it in CurrentMessage. Returns empty when
        /// messages is null or empty.
        /// </summary>
        public String GetRandomMessage
        {
            get
            {
                if (messages != null && messages.Length > 0)
                {
                    return this.CurrentMessage = messages[UnityEngine.Random.Range(0, messages.Length)];
                }
                return String.Empty;
            }
        }
    }
}
