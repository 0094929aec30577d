/*
 * Toggles the provider session: logs in when logged out, and logs out only if allowLogout is set
 * in the inspector.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Actions
{
	public class LoginLogout : SocialAction
    {
        [SerializeField]
        private bool allowLogout = false;
        
        protected override bool LoginRequired()
		{
			// Returns false so the base class skips its own login wait, because this action
			// performs the login itself.
			return false;
		}
		
		protected override void internalExecute(Provider provider)
		{
            if(!SoomlaProfile.IsLoggedIn(provider))
            { 
                SoomlaProfile.Login(provider);
            }
            else if(allowLogout)
            {
                SoomlaProfile.Logout(provider);
            }
		}
	}
}
