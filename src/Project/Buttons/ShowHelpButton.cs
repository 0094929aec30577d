/*
 * A button that passes its configured helpId and itself to App.ShowHelp.
 */
using UnityEngine;
using Project;

namespace Project.Buttons
{
	public class ShowHelpButton : CustomButton
	{
		[SerializeField]
		public int helpId;
	
		protected override void DoOnClick () 
		{
			App.ShowHelp(gameObject, helpId);
		}
	}
}
