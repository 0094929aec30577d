using UnityEngine;
using System;

namespace Project.Events
{
    /// <summary>
    /// This Class is a special list of events which are not internal but specialized events
    /// and also not gerneric within the framework used (like events from Unity, which are generic in itself and cannot
    /// be changed). Contains events in the Framework Type.
    /// </summary>
    public class EventSpecial
    {
        /// <summary>
        /// For defining what is a special event.
        /// Always define event in the child class as static readonly object!.
        /// </summary>
        public EventSpecial(String text)
        {
            // ToString gives back exactly this text, but equality is by reference, so two kinds
            // built with the same text stay distinct.
            this._text = text; 
        }

        public static EventSpecial NONE = new EventSpecial("*");

        private String _text;
        public override string ToString()
        {
            return _text;
        }

    }
}
