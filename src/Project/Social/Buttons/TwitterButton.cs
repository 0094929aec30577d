/*
 * Social button that targets the Twitter provider.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Buttons
{
	public class TwitterButton : SocialButton
    {
        protected override Provider GetProvider()
        {
            return Provider.TWITTER;
        }
    }
}
