namespace Project.Events
{
	///<summary>
	///Событие, которое говорит, что уровень сложности был изменен.
	///</summary>
	public class SettingsEvent : ExtendedEvent
	{
		public SettingsEvent (EventSpecial special) : base (special)
		{
		}
		public static readonly EventSpecial DIFFICULTY_CHANGED = new EventSpecial("Difficulty changed");
	}
}
