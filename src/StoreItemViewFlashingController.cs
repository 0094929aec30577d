/*
 * Makes the element blink when the ShopItemView on the same object shows the configured good.
 * GetAdditionalId returns that view's item id, or an empty string when there is no view.
 */
using UnityEngine;
using Project;
using Project.Views;

public class StoreItemViewFlashingController : FlashingController 
{
	[Header("Special properties")]
	[SerializeField]
	private Good storeItem;


	public override string GetAdditionalId()
	{
		ShopItemView shopItemView = GetComponent<ShopItemView>();
		if (shopItemView != null)
		{
			return shopItemView.Item.itemId;
		}
		return string.Empty;
	}

	protected override bool GetBlinkCondition()
	{
		ShopItemView shopItemView = GetComponent<ShopItemView>();
		if (storeItem!=null && shopItemView!=null)
		{
			if (shopItemView.Item.itemId.Equals(storeItem.itemId))
				return true;
		}
		return false;
	}
}
