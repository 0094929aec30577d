namespace Project.Events
{
	/// <summary>
	/// Триггер, вызывающий сброс объекта по наступлению события.
	/// </summary>
	public class ResetOnEventTrigger : IEventTrigger
	{
		IResettable _target;

		public ResetOnEventTrigger(IResettable target)
		{
			_target = target;
		}

		public void ExecuteEventTrigger(int eventId, float time, int amount)
		{
			if(_target != null)
			{
				_target.Reset();
			}
		}
	}
}
