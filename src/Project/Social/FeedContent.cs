/*
 * Serializable title, text and picture URL for a feed post. CopyFrom overwrites all three fields
 * and ignores null, which lets actions edit a copy of a shared template.
 */
using System;
using UnityEngine;

namespace Project.Social
{
	[Serializable]
	public class FeedContent 
	{
        public string title = "Feed";

        [Multiline]
        public string text = "Text";

        [Tooltip("Must start from http:// or https://")]
        public string pictureUrl = string.Empty;


        public void CopyFrom(FeedContent other)
        {
            if (other == null) return;
            title = other.title;
            text = other.text;
            pictureUrl = other.pictureUrl;
        }
    }
}
