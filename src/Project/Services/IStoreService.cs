/*
 * Item balance contract: take or give items, with amount defaulting to one, and query the balance
 * or whether an item is unlimited.
 */
namespace Project.Services
{
	public interface IStoreService
	{
		void TakeItem(string itemId, int amount = 1);
		void GiveItem(string itemId, int amount = 1);
		int GetBalance(string itemId);
		bool IsUnlimited(string itemId);
	}
}
