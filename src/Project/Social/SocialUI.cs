/*
 * Activates arrays of UI objects to match one provider's login state. The connecting elements are
 * shown while a login runs. The connected or disconnected elements are chosen from
 * SoomlaProfile.IsLoggedIn in Start, after a login finishes and after a logout. The login started,
 * cancelled and failed handlers ignore which provider raised the event.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social
{
    public class SocialUI : MonoBehaviour
    {
		[SerializeField]
		private SocialProviderType providerType;
		
        [SerializeField]
        private GameObject[] connectingElements;

        [SerializeField]
        private GameObject[] connectedElements;

        [SerializeField]
        private GameObject[] disconnectedElements;

	    void Start()
	    {
            UpdateUIStates();
	    }

	    /// <summary>
	    /// Subscriptions follow the enabled state. Events missed while disabled are not caught up
	    /// on re-enable, because only Start and the finish and logout handlers refresh the state.
	    /// </summary>
	    void OnEnable()
	    {
		    ProfileEvents.OnLoginFinished += HandleOnLoginFinished;
		    ProfileEvents.OnLoginStarted += HandleOnLoginStarted;
		    ProfileEvents.OnLoginCancelled += HandleOnLoginCanceled;
		    ProfileEvents.OnLoginFailed += HandleOnLoginFailed;
			
            ProfileEvents.OnLogoutFinished += HandleOnLogoutFinished;
	    }
	
	    void OnDisable()
	    {
		    ProfileEvents.OnLoginFinished -= HandleOnLoginFinished;
		    ProfileEvents.OnLoginStarted -= HandleOnLoginStarted;
		    ProfileEvents.OnLoginCancelled -= HandleOnLoginCanceled;
		    ProfileEvents.OnLoginFailed -= HandleOnLoginFailed;

            ProfileEvents.OnLogoutFinished -= HandleOnLogoutFinished;
	    }
		
		private void HandleOnLoginCanceled(Provider provider, string payload)
		{
			UIHelper.Activate(connectingElements, false);
		}
        
		private void HandleOnLoginFailed(Provider provider, string message, string payload)
		{
			UIHelper.Activate(connectingElements, false);
		}
        
        private void HandleOnLoginStarted(Provider provider, string payload)
        {
            UIHelper.Activate(connectingElements, true);
        }

        private void HandleOnLoginFinished(UserProfile profile, string payload)
        {
            UIHelper.Activate(connectingElements, false);
            // The connecting elements are hidden before the state is recomputed from the finished
            // login.
            UpdateUIStates();
        }
		
        private void HandleOnLogoutFinished(Provider provider)
        {
            UpdateUIStates();
        }
		
        private void UpdateUIStates()
        {
            Provider provider = SocialConnector.GetProvider(providerType);
            bool loggedIn = SoomlaProfile.IsLoggedIn(provider);
			
			UIHelper.Activate(disconnectedElements, !loggedIn);
			UIHelper.Activate(connectedElements, loggedIn);
        }
    }
}
