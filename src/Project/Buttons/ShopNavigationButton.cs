/*
 * Navigates to the shop only when GameShop.IsAvailable(); otherwise the click does nothing.
 */
using UnityEngine;
using Project.Shop;

namespace Project.Buttons
{
	public class ShopNavigationButton : CustomButton
	{
	
		[SerializeField]
		NavigationInfo navigateTo;

		protected override void DoOnClick()
		{
			if (GameShop.IsAvailable()) {
						App.Navigate (navigateTo);
				}
		}
	}
}
