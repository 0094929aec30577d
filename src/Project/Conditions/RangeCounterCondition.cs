/*
 * Condition that holds while a counter's current value lies in an inclusive range. With min 2 and
 * max 4, the values 2, 3 and 4 pass; if min is above max, it never passes.
 */
namespace Project.Conditions
{
    public class RangeCounterCondition : ICondition
    {
        private int _minValue;
        private int _maxValue;

        private ICounter _counter;

        public RangeCounterCondition(ICounter counter, int minValue, int maxValue)
        {
            _counter = counter;
            _maxValue = maxValue;
            _minValue = minValue;
        }

        public bool CheckCondition()
        {
            return _counter.Value >= _minValue && _counter.Value <= _maxValue;
        }
    }
}
