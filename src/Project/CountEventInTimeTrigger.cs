namespace Project
{
    using Events;

    /// <summary>
    /// Triggers when amount of the specific events is grater than the target amount
    /// in the specific time range before condition check.
    /// With amount of added events remains within the time range condition doesn't trigger.
    /// </summary>
    public class CountEventInTimeTrigger : IResettable, IEventTrigger
    {
        /// <summary>
        /// Time-counter state record
        /// </summary>
        private struct EventRecord
        {
            public int counterValue;
            public float time;
        }

        ICounter _counter;
        int _amount;
        float _durationInSeconds;
        EventRecord[] _records;
        int _headRecordPointer;
        int _tailRecordPointer;
        int _recordsCount;

        /// <summary>
        /// Initializes a new instance of the Project.CountEventInTimeTrigger class.
        /// The instance is of submission of the amount of events that happened
        /// in durationInSeconds seconds.
        /// </summary>
        /// <param name="durationInSeconds">Duration of time range where event can happen.</param>
        public CountEventInTimeTrigger(ICounter counter, int durationInSeconds)
        {
            _counter = counter;
            _durationInSeconds = durationInSeconds;
            _recordsCount = durationInSeconds * 60;
            _records = new EventRecord[_recordsCount];
            Reset();
        }

        private void movePointer(ref int p)
        {
            p = p + 1;
            if (p >= _recordsCount)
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
        /// <param name="time">Time of the event registration.</param>
        /// <param name="amount">Amount of the event happenings to register.</param>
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
            _amount += amount;

            //Updates head value
            updateHeadRecord(time, _amount);

            //Update the counter
            _counter.Reset();
            _counter.Update(_records[_headRecordPointer].counterValue - _records[_tailRecordPointer].counterValue);
        }


        /// <summary>
        /// Resets condition watcher.
        /// </summary>
        public void Reset()
        {
            _amount = 0;
            _counter.Reset();
            _headRecordPointer = 0;
            _tailRecordPointer = 0;
        }
    }
}
