/*
 * Interface with one method taking an int event id, a float time and an int amount.
 */
namespace Project.Events
{
	public interface IEventTrigger
	{
		void ExecuteEventTrigger(int eventId, float time, int amount);
	}
}
