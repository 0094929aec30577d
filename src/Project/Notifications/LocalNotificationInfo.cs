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
        /// messages is null, but throws when the array is empty because Random.Range(0, 0) returns
        /// 0.
        /// </summary>
        public String GetRandomMessage
        {
            get
            {
                if (messages != null)
                {
                    return this.CurrentMessage = messages[UnityEngine.Random.Range(0, messages.Length)];
                }
                return String.Empty;
            }
        }
    }
}
