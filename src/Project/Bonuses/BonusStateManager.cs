/*
 * Holds state for each bonus id, creates entries on first use, and exposes the whole map for sync
 * serialization.
 */
using System.Collections.Generic;

namespace Project.Bonuses
{
	public class BonusStateManager : IBonusStateManager, ISyncData
	{
		Dictionary<string, BonusState> _states = new Dictionary<string, BonusState>();

		void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
		{
			// Cleared first so that ids missing from data do not keep their old state after
			// PopulateObject fills the map.
			_states.Clear();

			serializer.PopulateObject(_states, data);
		}

		string ISyncData.GetSyncData(IObjectSerializer serializer)
		{
			return serializer.SerializeObject(_states);
		}

		public BonusState GetState(string bonusId)
		{
			BonusState bs = null;
			// The first request for an id stores a new empty state, so callers never get null and
			// later calls return the same object.
			if(!_states.TryGetValue(bonusId, out bs))
			{
				bs = new BonusState();
				_states[bonusId] = bs;
			}
			
			return bs;
		}

		public void Reset()
		{
			_states.Clear();
		}
	}
}
