/*
 * Condition that holds only while the counter's value equals the given number exactly; the counter
 * is read at each check.
 */
namespace Project.Conditions
{
	public class SimpleCounterCondition : ICondition
	{
		private ICounter _source;
		private int _checkValue;
		
		public SimpleCounterCondition(ICounter counter, int checkValue)
		{
			_source = counter;
			_checkValue = checkValue;
		}
		
		public bool CheckCondition ()
		{
			return _source.Value == _checkValue;
		}
	}
}
