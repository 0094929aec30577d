using Soomla.Profile;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Social
{
    /// <summary>
    /// Persistent component that follows the sign-in: after a login it sets SocialData.Current and
    /// then its contacts; after a logout of that provider it clears SocialData.Current.
    /// </summary>
    public class SocialConnector : MonoBehaviour
    {
        /// <summary>
        /// LoggedIn resolves to the provider of the current social data, else to the first provider
        /// that is logged in, else to Facebook.
        /// </summary>
        public static Provider GetProvider(SocialProviderType providerType)
        {
            switch (providerType)
            {
                case SocialProviderType.Twitter:
                    return Provider.TWITTER;
                case SocialProviderType.LoggedIn:
                    if (SocialData.IsAvailable()) return SocialData.Current.Provider;
                    if (SoomlaProfile.IsLoggedIn(Provider.TWITTER) && !SoomlaProfile.IsLoggedIn(Provider.FACEBOOK)) return Provider.TWITTER;
                    return Provider.FACEBOOK;
                default:
                    return Provider.FACEBOOK;
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        void OnEnable()
        {
            ProfileEvents.OnLoginFinished += HandleLoginFinished;
            ProfileEvents.OnLogoutFinished += HandleLogoutFinished;
            ProfileEvents.OnGetContactsFinished += HandleGetContactsFinished;
        }

        void OnDisable()
        {
            ProfileEvents.OnLoginFinished -= HandleLoginFinished;
            ProfileEvents.OnLogoutFinished -= HandleLogoutFinished;
            ProfileEvents.OnGetContactsFinished -= HandleGetContactsFinished;
        }

        private void HandleLoginFinished(UserProfile profile, string payload)
        {
            SocialData.Current = new SocialData(profile);
            SoomlaProfile.GetContacts(profile.Provider);
        }

        private void HandleGetContactsFinished(Provider provider, List<UserProfile> contacts, string payload)
        {
            if (SocialData.IsAvailable() && SocialData.Current.Provider == provider)
            {
                SocialData.Current.Contacts = contacts.ToArray();
            }
        }

        private void HandleLogoutFinished(Provider provider)
        {
            if (SocialData.IsAvailable() && SocialData.Current.Provider == provider)
            {
                SocialData.Current = null;
            }
        }
    }
}
