namespace Project.Events
{
	/// <summary>
	/// Срабатывает, когда произошла показанная последовательность событий
	/// </summary>
	public class CountEventSequenceTrigger : IResettable, IEventTrigger
	{
		private ICounter _counter;

		/// <summary>
		/// Создает экземпляр Project.Events.CountEventSequenceTrigger(ICounter counter), который срабатывает, если в counter превышено значение sequenceSize.
		/// </summary>
		/// <param name="sequenceSize">Размер последовательности событий.</param>
		public CountEventSequenceTrigger(ICounter counter, int sequenceSize)
		{
			_counter = counter;
		}

		public void ExecuteEventTrigger(int eventId, float time, int amount)
		{
			_counter.Update(amount);
		}

		public void Reset()
		{
			_counter.Reset ();
		}
	}
}
