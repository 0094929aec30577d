/*
 * Closes a control on click by passing this button's GameObject to Control.CloseControl.
 */
namespace Project.Buttons
{
	public class CloseControlButton : CustomButton
	{
		protected override void DoOnClick()
		{
			Control.CloseControl(gameObject);
		}
	}
}
