/*
 * Keeps counter values in one dictionary keyed by an int id. _ids turns a name into an id, and
 * GetCounter wraps that id in a new InternalCounter. The wrapper holds no value of its own and
 * reads and writes through this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project
{
	public class Counters : ICountersProvider, IResettable
	{
		private IdManager<String> _ids = new IdManager<String>();
		private Dictionary<int, int> _values = new Dictionary<int, int>();

		public void Update(int counterId, int amount)
		{
			int counterValue = this[counterId];
			counterValue += amount;
			this[counterId] = counterValue;
		}

		public void Reset(int counterId)
		{
			this[counterId] = 0;
		}

		public int this[int counterId]
		{
			get 
			{
				// An id that was never set reads as 0 and is not stored.
				int value = 0;
				if(_values.TryGetValue(counterId, out value))
					return value;

				return 0;
			}
			
			set 
			{
				_values[counterId] = value;
			}
		}
		
		public void Reset()
		{
			// Clears every value; wrappers already handed out keep working and read 0.
			_values.Clear();
		}
		
		public ICounter GetCounter(String name)
		{
			return new InternalCounter(this, _ids.GetId(name));
		}
		
		class InternalCounter : ICounter, IResettable
		{
			private Counters _counters;
			private int _id;
			
			public InternalCounter(Counters counters, int id)
			{
				_counters = counters;
				_id = id;
			}
			
			public void Update(int amount)
			{
				_counters.Update(_id, amount);
			}
			
			public void Reset()
			{
				_counters.Reset(_id);
			}

			public int Value
			{
				get
				{
					return _counters[_id];
				}
			}
		}
	}
}
