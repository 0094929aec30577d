/*
 * Sends a Facebook app request with the configured invite text and discards the result. The
 * provider argument is ignored, and no parental gate or login step runs.
 */
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;

namespace Project.Social.Actions
{
    public class InviteFriends : MonoBehaviour, ISocialAction
    {
        void ISocialAction.ExecuteSocialAction(Provider provider)
        {
            FacebookDelegate fd = delegate(FBResult result)
            {
            };

			FB.AppRequest(SocialSettings.current.inviteContent.text, null, null, null, null, string.Empty, string.Empty, fd);
        }
    }
}
