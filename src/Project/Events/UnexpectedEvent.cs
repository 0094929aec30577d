using UnityEngine;
using System;

namespace Project.Events
{
    /// <summary>
    /// Class for unexpected events. (Status conditions which are unknown, false or undefinable)
    /// </summary>
    public class UnexpectedEvent : MessageEvent
    {
        /// <summary>
        /// These shared instances are the kinds to pass in; a new EventSpecial("Error") is a
        /// different object.
        /// </summary>
        public static readonly EventSpecial ERROR = new EventSpecial("Error");
        public static readonly EventSpecial WARNING = new EventSpecial("Warning");

        public UnexpectedEvent(String text, EventSpecial special)
            : base(text, special)
        { }
    }
}
