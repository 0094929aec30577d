/*
 * Contract for named timers: three StartTimer overloads, removal, an existence check, and TimeSpan
 * time queries.
 */
using System;

namespace Project
{
	public interface ITimerManager
	{
		void StartTimer(string timerId);
		void StartTimer(string timerId, int hours, int minutes, int seconds);
		void StartTimer(string timerId, TimeSpan initialTime);
		void RemoveTimer(string timerId);
		bool HasTimer(string timerId);
		TimeSpan GetTime(string timerId);
		TimeSpan GetRestTime(string timerId, TimeSpan period);
	}
}
