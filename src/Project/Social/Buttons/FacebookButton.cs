/*
 * Social button that targets the Facebook provider.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Buttons
{
	public class FacebookButton : SocialButton
    {
        protected override Provider GetProvider()
        {
            return Provider.FACEBOOK;
        }
    }
}
