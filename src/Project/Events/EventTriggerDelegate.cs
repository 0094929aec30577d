/*
 * Delegate whose signature matches IEventTrigger.ExecuteEventTrigger: an int event id, a float
 * time and an int amount.
 */
namespace Project.Events
{
	public delegate void EventTriggerDelegate(int eventId, float time, int amount);
}
