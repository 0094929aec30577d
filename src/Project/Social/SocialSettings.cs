/*
 * Settings asset holding the invite content, the feed templates, UI captions and the app URL. The
 * static current property loads the asset from Resources at "Social/SocialSettings" on first use
 * and falls back to a new default instance.
 */
using Project;
using UnityEngine;

namespace Project.Social
{
	public class SocialSettings : ScriptableObject 
	{
        public InviteContent inviteContent;

        [Header("Feeds Settings")]
		public FeedContent newAchievementFeedTemplate;
		public FeedContent newRecordFeedTemplate;
        public FeedContent beatFriendFeedTemplate;
        public FeedContent newRankReachedFeedTemplate;

		[Header("UI Settings")]
        public string logginInCaption = "Logging in to {provider}";
        public string loginCaption = "Logged in to {provider}";
        public string logoutCaption = "Logged out from {provider}";
        public string sendingDataCaption = "Sending data...";
		public string socialActionStartCaption = "Sending data...";
		public string socialActionCompleteCaption = "Data sent";
		public string socialActionCancelCaption = "Data send failed!";
        
		[Header("Invite Settings")]
        [Tooltip("Must start from http:// or https://")]
        public string appUrl = "http://www.com";
        
		private static SocialSettings _current = null;
		public static SocialSettings current
		{
			get
			{
				// The result is cached. Once the fallback has been created, the Resources asset is
				// never looked up again.
				if(_current == null) _current = Resources.Load<SocialSettings>("Social/SocialSettings");
				if(_current == null) _current = ScriptableObject.CreateInstance<SocialSettings>();
				return _current;
			}
		}
		
	}
}
