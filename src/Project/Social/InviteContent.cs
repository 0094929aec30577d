/*
 * Serializable invite message text and picture URL, editable in the inspector.
 */
using System;
using UnityEngine;

namespace Project.Social
{
	[Serializable]
	public class InviteContent 
	{
        [Multiline]
        public string text = "Присоединяйся!";

        [Tooltip("Must start from http:// or https://")]
        public string pictureUrl = string.Empty;
    }
}
