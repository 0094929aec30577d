/*
 * Bonus contract with a read-only string Id and a TakeBonus action.
 */
namespace Project
{
	public interface IBonus
	{
		string Id
		{
			get;
		}
		void TakeBonus();
	}
}
