/*
 * An event carrying the Achievement it concerns, tagged with an EventSpecial such as COMPLETED,
 * which is a single shared static instance.
 */
using UnityEngine;
using Project;
using Project.Events;

namespace Project.Events
{
	public class AchievementEvent : ExtendedEvent
	{
		public AchievementEvent(Achievement achievement, EventSpecial special) : base(special)
		{
			Achievement = achievement;
		}
		
		#region EventSpecials
		
		public readonly static EventSpecial COMPLETED = new EventSpecial("Achievement is completed");
		
		#endregion
		
		public Achievement Achievement { get; private set; }
	}
}
