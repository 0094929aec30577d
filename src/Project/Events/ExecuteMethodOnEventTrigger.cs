namespace Project.Events
{
	
	/// <summary>
	/// Триггер, вызывающий метод по наступлению события
	/// </summary>
	public class ExecuteMethodOnEventTrigger : IEventTrigger
	{
		EventTriggerDelegate _triggerMethod;

		public ExecuteMethodOnEventTrigger(EventTriggerDelegate triggerMethod)
		{
			_triggerMethod = triggerMethod;
		}

		void IEventTrigger.ExecuteEventTrigger(int eventId, float time, int amount)
		{
			if(_triggerMethod != null)
			{
				_triggerMethod(eventId, time, amount);
			}
		}
	}
}
