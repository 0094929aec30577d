/*
 * Shows an ad through AdvService on every unblocked click.
 */
using Project.Adv;

public class ShowAdsOnClickButton : Project.Buttons.CustomButton
{
    protected override void DoOnClick()
	{
		AdvService.ShowAdv();
	}
}
