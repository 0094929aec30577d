/*
 * Hands out named counters, creating a SimpleCounter at zero the first time a name is asked for
 * and returning that same instance afterwards.
 */
using System;
using System.Collections.Generic;

namespace Project
{
    public class CounterManager : ICountersProvider
    {
        private Dictionary<string, ICounter> _counters = 
            new Dictionary<string, ICounter>();

        public ICounter GetCounter(string name)
        {
            ICounter counter = null;
            if(!_counters.TryGetValue(name, out counter))
			{
                counter = new SimpleCounter();
                _counters.Add(name, counter);
            }

            return counter;
        }
		
		public void ClearCounters()
		{
			// Counters already handed out keep their values; a later GetCounter for the same name
			// gets a new counter starting at zero.
			_counters.Clear();
		}
        
        public string[] GetNames()
        {
            string[] names = new string[_counters.Keys.Count];
            _counters.Keys.CopyTo(names, 0);
            return names;
        }
    }
}
