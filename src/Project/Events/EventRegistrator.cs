using UnityEngine;
using System.Collections.Generic;

namespace Project.Events
{
	using ActionList = List<IEventTrigger>;

	public sealed class EventRegistrator
	{
		IdManager<string> _events = new IdManager<string>();

		ActionList _globalTriggers = new ActionList();
		Dictionary<int, ActionList> _eventsTriggers = new Dictionary<int, ActionList>();

		private bool getActionList(int eventId, bool forceCreate, out ActionList list)
		{
			list = null;
			if(!_eventsTriggers.TryGetValue(eventId, out list) && forceCreate)
			{
				list = new ActionList();
				_eventsTriggers.Add(eventId, list);
			}
			return list != null;
		}
				
		public int GetEventId(string name)
		{
			return _events.GetId(name);
		}

		public void RegisterEvent(string eventName, float time, int amount)
		{
			if(string.IsNullOrEmpty(eventName)) return;
			RegisterEvent(GetEventId(eventName), time, amount);
		}

		public void RegisterEvent(string eventName, float time)
		{
			RegisterEvent(eventName, time, 1);
		}

		public void RegisterEvent(int eventId, float time, int amount)
		{
			foreach(var trigger in _globalTriggers)
			{
				trigger.ExecuteEventTrigger(eventId, time, amount);
			}
			ActionList list = null;
			if(getActionList(eventId, false, out list))
			{
				foreach(var trigger in list)
				{
					trigger.ExecuteEventTrigger(eventId, time, amount);
				}
			}
		}

		public void RegisterEvent(int eventId, float time)
		{
			RegisterEvent(eventId, time, 1);
		}

		public void AddTrigger(int eventId, IEventTrigger trigger)
		{
			if(eventId == 0)
			{
				_globalTriggers.Add(trigger);
				return;
			}
			ActionList list = null;
			getActionList(eventId, true, out list);
			list.Add(trigger);
		}

		public void RemoveTrigger(int eventId, IEventTrigger trigger)
		{
			if(eventId == 0)
			{
				_globalTriggers.Remove(trigger);
				return;
			}
			ActionList list = null;
			if(getActionList(eventId, false, out list))
			{
				list.Remove(trigger);
			}			
		}

		public void RemoveTriggers(int eventId)
		{
			if(eventId == 0)
			{
				_globalTriggers.Clear();
				return;
			}
			_eventsTriggers.Remove(eventId);
		}

		public void RemoveTriggers()
		{
			_eventsTriggers.Clear();
		}

		public void AddGlobalTrigger(IEventTrigger trigger)
		{
			_globalTriggers.Add(trigger);
		}

		public void RemoveGlobalTrigger(IEventTrigger trigger)
		{
			_globalTriggers.Remove(trigger);
		}

		public void RemoveGlobalTriggers()
		{
			_globalTriggers.Clear();
		}
	}
}
