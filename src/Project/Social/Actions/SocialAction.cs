/*
 * Base class for social actions. ExecuteSocialAction first shows the parental gate. Only when the
 * gate succeeds does it start a coroutine that logs in if required, waits until logged in, then
 * calls the subclass's internalExecute. Login-failed and login-cancelled events stop every
 * coroutine on this component, which abandons a pending wait. Event subscriptions follow the
 * enabled state.
 */
using Soomla.Profile;
using System.Collections;
using UnityEngine;

namespace Project.Social.Actions
{
    public abstract class SocialAction : MonoBehaviour, ISocialAction
    {
		/// <summary>
		/// Subclasses put their posting work here. It runs only after the gate passes and, when
		/// login is required, after login completes.
		/// </summary>
		protected abstract void internalExecute(Provider provider);
        
		#region ISocialAction

        void ISocialAction.ExecuteSocialAction(Provider provider)
        {
            Debug.Log("SocialAction: Execute "+GetType().Name);
            Parental.ParentalGate.ShowGate(delegate(bool success)
            {
                if (success)
                {
                    StartCoroutine(ProcessAction(provider));
                }
            });
        }

		#endregion
        
        /// <summary>
        /// Subclasses return false to run without requiring a login.
        /// </summary>
        protected virtual bool LoginRequired()
		{
			return true;
		}
		 
        protected virtual void OnEnable()
		{
			ProfileEvents.OnLoginFailed += HandleLoginFailed;
			ProfileEvents.OnLoginCancelled += HandleLoginCanceled;
		}

		protected virtual void OnDisable()
		{
			ProfileEvents.OnLoginFailed -= HandleLoginFailed;
			ProfileEvents.OnLoginCancelled -= HandleLoginCanceled;
		}
		
		protected virtual void HandleLoginFailed(Provider provider, string errorMessage, string payload)
		{
			// The provider argument is not checked, so a failed login for any provider stops every
			// pending action on this component.
			StopAllCoroutines();
		}
		
		protected virtual void HandleLoginCanceled(Provider provider, string payload)
		{
			StopAllCoroutines();
		}
		
		#region Private functions

        private IEnumerator ProcessAction(Provider provider)
		{
			if(LoginRequired() && !SoomlaProfile.IsLoggedIn(provider)) 
			{
				// The wait has no timeout. It ends only when login succeeds or when a failure or
				// cancel handler stops the coroutine.
				SoomlaProfile.Login(provider);
				while(!SoomlaProfile.IsLoggedIn(provider)) yield return null;
			}
			
			if(LoginRequired() && !SoomlaProfile.IsLoggedIn(provider)) 
			{
				yield break;
			}
			
			internalExecute(provider);
		}
		
		#endregion
    }
}
