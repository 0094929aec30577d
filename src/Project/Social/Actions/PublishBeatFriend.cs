/*
 * Posts a story from a copy of the beat-friend template, linking to the configured app URL, with
 * empty strings for the two middle arguments.
 */
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;

namespace Project.Social.Actions
{
    public class PublishBeatFriend : SocialAction
    {       
		protected override void internalExecute(Provider provider)
		{
            FeedContent feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.beatFriendFeedTemplate);
            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl);
		}
    }
}
