/*
 * A button that, when clicked while the user is logged in to Facebook, sends an app request
 * carrying the configured invite text.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class FacebookInviteButton : CustomButton
	{
		// Use this for initialization
		void Start ()
		{
		
		}

		#region implemented abstract members of CustomButton
		protected override void DoOnClick ()
		{
			Invite();
		}
		#endregion

		public void Invite()
		{
			// Without a login, nothing is sent and no feedback is given.
			if(!FB.IsLoggedIn)
			{
				return;
			}
			
			// The callback ignores the result, so success and failure look the same from here.
			FacebookDelegate callback = delegate(FBResult result) {
			};
			
			FB.AppRequest(
				Project.Social.SocialSettings.current.inviteContent.text,					// Invite text
				null,										// To
				null,									// Filters
				null,										// Exclude ids
				null,										// Max recipients
				string.Empty,										// Data
				string.Empty,                               // Title
				callback
				);
		}
	}
}
