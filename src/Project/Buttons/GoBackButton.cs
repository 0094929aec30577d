/*
 * On click, steps back through the app's navigation with App.NavigateBack.
 */
namespace Project.Buttons
{
	public class GoBackButton : CustomButton
	{
		protected override void DoOnClick()
		{
			App.NavigateBack();
		}
	}
}
