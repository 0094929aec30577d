namespace Project.Events
{
	/// <summary>
	/// Triggers when any game event is occured
	/// </summary>
	public class CountAllEventsTrigger : IEventTrigger
	{
		private Counters _counters;

		public CountAllEventsTrigger(Counters counters)
		{
			_counters = counters;
		}

		public void ExecuteEventTrigger(int eventId, float time, int amount)
		{
			_counters.Update(eventId, amount);
		}
	}
}
