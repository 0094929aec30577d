/*
 * Base class for buttons: OnClick calls DoOnClick unless App.InputBlock.InArea() returns true.
 */
using UnityEngine;

namespace Project.Buttons
{
	public abstract class CustomButton : MonoBehaviour
	{
		protected abstract void DoOnClick();

		void OnClick()
		{
			if(App.InputBlock.InArea())
				return;
			
			DoOnClick();
		}
	}
}
