/*
 * Posts a new-achievement story. The text is formatted by the AchievementView found for this
 * object, if any, and the story links to the configured app URL.
 */
using Project.Views;
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;

namespace Project.Social.Actions
{
    public class PublishNewAchievement : SocialAction
    {       
		protected override void internalExecute(Provider provider)
		{
            var view = AchievementView.GetView(gameObject);
            var feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.newAchievementFeedTemplate);
            // Without a view, the template text is posted unformatted. Editing a copy leaves the
            // shared template in SocialSettings unchanged.
            if(view != null) feed.text = view.Achievement.FormatText(feed.text);

            Debug.LogWarning("Publish new achievement");

            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl);
		}
    }
}
