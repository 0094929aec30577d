/*
 * Shop contract to buy an item by id, restore purchases and refresh items.
 */
namespace Project.Shop
{
	public interface IGameShop
	{
		void BuyItem(string itemId);
		void RestorePurchases();
		void RefreshItems();
	}
}
