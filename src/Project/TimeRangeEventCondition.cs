namespace Project
{
	using Events;

	/// <summary>
	/// Triggers when amount of events are greater than the target amount 
	/// in the specific time range before the condition check.
	/// With amount of added events remains within the time range condition doesn't trigger.
	/// </summary>
	public class TimeRangeEventCondition : ICondition, IResettable, IEventTrigger
	{
		/// <summary>
		/// Time-counter state record
		/// </summary>
		private struct EventRecord
		{
			public int counterValue;
			public float time;
		}

		int _counter;
		float _durationInSeconds;
		EventRecord[] _records;
		int _headRecordPointer;
		int _tailRecordPointer;
		int _recordsCount;
		int _targetAmount;
			
		/// <summary>
		/// Initializes a new instance of the Project.TimeRangeEventCondition class.
		/// The instance is of submission of the amount of events that happened
		/// in durationInSeconds seconds.
		/// </summary>
		/// <param name="durationInSeconds">Duration of the time range where <c>targetAmount</c> of events must happen to trigger the condition.</param>
		/// <param name="targetAmount">Target event amount to trigger the condition.</param>
		public TimeRangeEventCondition(int durationInSeconds, int targetAmount)
		{
			_targetAmount = targetAmount;
			_durationInSeconds = durationInSeconds;
			_recordsCount = durationInSeconds * 60;
			_records = new EventRecord[_recordsCount];
			Reset();
		}

		/// <summary>
		/// Check if the condition reached.
		/// </summary>
		bool ICondition.CheckCondition()
		{
			return _records[_headRecordPointer].counterValue - _records[_tailRecordPointer].counterValue >= _targetAmount;
		}

		private void movePointer(ref int p)
		{
			p = p + 1;
			if(p >= _recordsCount)
			{
				p = 0;
			}
		}

		private void updateHeadRecord(float time, int value)
		{
			_records[_headRecordPointer].time = time;
			_records[_headRecordPointer].counterValue = value;
		}

		/// <summary>
		/// Executes event reaction
		/// </summary>
		/// <param name="eventId">The Event identifier.</param>
		/// <param name="time">Time of the event registration</param>
		/// <param name="amount">Amount of the event happenings to register</param>
		public void ExecuteEventTrigger(int eventId, float time, int amount)
		{
			//Makes the tail of the time range move further to the head
			float desiredTailTimeValue = time - _durationInSeconds;
			while (_tailRecordPointer != _headRecordPointer && _records[_tailRecordPointer].time < desiredTailTimeValue)
			{
				movePointer(ref _tailRecordPointer);
			}

			//Appends the head
			movePointer(ref _headRecordPointer);

			//Tail collision fix
			if (_headRecordPointer == _tailRecordPointer)
			{
				movePointer(ref _tailRecordPointer);
			}

			//Increments event counter
			_counter += amount;

			updateHeadRecord(time, _counter);
		}

		/// <summary>
		/// Resets condition watcher.
		/// </summary>
		public void Reset()
		{
			_counter = 0;
			_headRecordPointer = 0;
			_tailRecordPointer = 0;
		}
	}
}
