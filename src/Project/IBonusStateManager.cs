/*
 * Contract that returns a BonusState for each bonus id and offers a Reset.
 */
namespace Project
{
	public interface IBonusStateManager
	{
		BonusState GetState(string bonusId);
		void Reset();
	}
}
