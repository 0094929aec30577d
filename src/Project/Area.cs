/*
 * A nesting counter: InArea stays true until every Enter has been matched by an Exit or ExitAll.
 */
namespace Project
{
	public class Area
	{
		private int _counter;

		public void Enter()
		{
			++_counter;
		}

		public void Exit()
		{
            if (_counter>0)
                --_counter;
		}

		public bool InArea()
		{
			return _counter>0;
		}

		public void ExitAll()
		{
			_counter = 0;
		}
	}
}
