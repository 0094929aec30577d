namespace Project.Events
{
	///<summary>
	///Событие, которое говорит, что язык был сменен. Через него мы обновляем тексты и текстуры.
	///</summary>
	public class LocalizationChangedEvent : ExtendedEvent
	{
		public LocalizationChangedEvent (EventSpecial special) : base (special)
		{
		}

	}
}
