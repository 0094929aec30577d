/*
 * Blinks in step with the FlashingController of the shop item view that shows storeItem.
 */
using UnityEngine;
using Project.Services;
using Project.Views;
using Project.Shop;

public class WatchVideoFlashingController : FlashingController 
{
	[Header("Special properties")]
	[SerializeField]
	private FlashingController triggerController;
    [SerializeField]
    private ShopItem storeItem; // on related item
	[SerializeField]
	private float triggerDelay;

	protected override bool GetBlinkCondition()
	{
		// Every check scans all ShopItemViews; the last matching view sets triggerController. If
		// none match, any controller found earlier is kept.
		ShopItemView[] itemViews = FindObjectsOfType<ShopItemView>();
		foreach (var view in itemViews)
		{
			if (view.Item.itemId.Equals(storeItem.itemId))
			{
				triggerController=view.GetComponent<FlashingController>();
			}
		}

		if (triggerController!=null && triggerController.WillBeFlashing())
		{
			// The delay is set only when blinking is triggered, so this element starts
			// triggerDelay seconds after its trigger.
			StartDelay=triggerDelay;
			return true;
		}
		return false;
	}
}
