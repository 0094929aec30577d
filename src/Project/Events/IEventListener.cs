/*
 * Generic listener whose HandleEvent accepts only ExtendedEvent or its subclasses, as the
 * constraint requires.
 */
namespace Project.Events
{
	public interface IEventListener<TEvent> where TEvent : ExtendedEvent
	{
		void HandleEvent(TEvent e);
	}
}
