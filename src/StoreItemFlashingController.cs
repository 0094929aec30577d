/*
 * Makes the element blink while the store balance of the configured good is at or below
 * itemTreshold. With no good set, it never blinks.
 */
using UnityEngine;
using Project;
using Project.Services;

public class StoreItemFlashingController : FlashingController 
{
	[Header("Special properties")]
	[SerializeField]
	private Good storeItem;
	[SerializeField]
	private int itemTreshold;


	protected override bool GetBlinkCondition()
	{
		if (storeItem!=null)
		{
			int balance = StoreService.GetBalance(storeItem.itemId);
			if (balance <= itemTreshold)
				return true;
		}
		return false;
	}
}
