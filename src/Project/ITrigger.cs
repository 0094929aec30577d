/*
 * Interface with one parameterless ExecuteTrigger method.
 */
namespace Project
{
	public interface ITrigger
	{
		void ExecuteTrigger();
	}
}
