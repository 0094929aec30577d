/*
 * When clicked, finds an ISocialAction on this object or a parent and runs it with the provider
 * chosen by the subclass. Nothing happens if no action is found.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Buttons
{
    public abstract class SocialButton : MonoBehaviour
    {
		protected abstract Soomla.Profile.Provider GetProvider();

        private void OnClick()
        {
            Component comp = gameObject.GetComponentInParent(typeof(ISocialAction));
            ISocialAction action = comp as ISocialAction;

            if (action != null)
            {
				action.ExecuteSocialAction(GetProvider());
            }
        }
    }
}
