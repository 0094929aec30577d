/*
 * Posts a story announcing the player's current rank, built from a copy of the rank-reached
 * template and linking to the configured app URL.
 */
using Soomla.Profile;
using Soomla.Store;
using System;
using UnityEngine;

namespace Project.Social.Actions
{
    public class PublishNewRankReached : SocialAction
    {       
		protected override void internalExecute(Provider provider)
		{
            FeedContent feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.newRankReachedFeedTemplate);
            // Fills the template from the current rank together with the player's total star
            // count.
            feed.text = PlayerRank.current.FormatText(feed.text, App.Player.Progress.TotalStars);
            
            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl);
		}
    }
}
