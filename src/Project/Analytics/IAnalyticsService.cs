/*
 * Analytics contract with session start and end, LogEvent overloads and EndTimedEvent for timed
 * events.
 */
using System.Collections;
using System.Collections.Generic;

namespace Project.Analytics
{
	public interface IAnalyticsService
	{
		void StartSession();
		void EndSession();
		void LogEvent(string eventId, bool timed = false);
		void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false);
		void LogEvent(string eventId, Dictionary<string, object> parameters, bool timed = false);
		/// <summary>
		/// Unlike the other three overloads, this one takes no timed flag.
		/// </summary>
		void LogEvent(string eventId, Hashtable parameters);
		void EndTimedEvent(string eventId);
	}
}
