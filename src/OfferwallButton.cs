/*
 * On each unblocked click, opens the offerwall through the ad service.
 */
using Project.Adv;
using UnityEngine;

public class OfferwallButton : Project.Buttons.CustomButton
{
    protected override void DoOnClick()
	{
		AdvService.ShowOfferwall();
	}
}
