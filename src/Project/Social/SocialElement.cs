/*
 * Shows UI objects that reflect one provider's login state. connectingUI is shown while a login
 * runs. connectedUI or disconnectedUI is chosen from SoomlaProfile.IsLoggedIn, recomputed in
 * Start, after a login finishes and after a logout. The login started, cancelled and failed
 * handlers ignore the provider, so a login attempt for any provider toggles the connecting object.
 * A null field is skipped.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social
{
    public class SocialElement : MonoBehaviour
    {
		[SerializeField]
		private SocialProviderType providerType;
		
        [SerializeField]
        private GameObject connectingUI;

        [SerializeField]
        private GameObject connectedUI;

        [SerializeField]
        private GameObject disconnectedUI;

	    void Start()
	    {
            UpdateUIStates();
	    }

	    /// <summary>
	    /// Subscriptions follow the enabled state. Re-enabling does not refresh the UI; only Start
	    /// and the login-finished and logout handlers do.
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
			if(connectingUI != null) connectingUI.SetActive(false);
		}
        
		private void HandleOnLoginFailed(Provider provider, string message, string payload)
		{
			if(connectingUI != null) connectingUI.SetActive(false);
		}
        
        private void HandleOnLoginStarted(Provider provider, string payload)
        {
            if (connectingUI != null) connectingUI.SetActive(true);
        }

        private void HandleOnLoginFinished(UserProfile profile, string payload)
        {
            if (connectingUI != null) connectingUI.SetActive(false);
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

            if (connectedUI != null) connectedUI.SetActive(loggedIn);
            // When both fields reference the same object, only the connected state is applied, so
            // that object is active exactly while logged in.
            if (disconnectedUI != null && disconnectedUI != connectedUI) disconnectedUI.SetActive(!loggedIn);
        }
    }
}
