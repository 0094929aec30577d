/*
 * Callback interface with one OnAdvCompleted method that takes a bool state.
 */
namespace Project.Adv
{
	public interface IRewardAdvListener
	{
		void OnAdvCompleted(bool state);
	}
}
