using System;
using System.Globalization;
using UnityEngine;

namespace Project.Managers
{
	/// <summary>
	/// Named wall-clock timers kept in PlayerPrefs, so they run on across app restarts.
	/// </summary>
	public class TimerManager : ITimerManager
	{
		private const string KeyPrefix = "TimerManager_";

		private static readonly TimerManager _global = new TimerManager();

		public static ITimerManager Global
		{
			get { return _global; }
		}

		public void StartTimer(string timerId)
		{
			StartTimer(timerId, TimeSpan.Zero);
		}

		public void StartTimer(string timerId, int hours, int minutes, int seconds)
		{
			StartTimer(timerId, new TimeSpan(hours, minutes, seconds));
		}

		public void StartTimer(string timerId, TimeSpan initialTime)
		{
			DateTime start = DateTime.UtcNow - initialTime;
			PlayerPrefs.SetString(KeyPrefix + timerId, start.Ticks.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}

		public void RemoveTimer(string timerId)
		{
			PlayerPrefs.DeleteKey(KeyPrefix + timerId);
			PlayerPrefs.Save();
		}

		public bool HasTimer(string timerId)
		{
			return PlayerPrefs.HasKey(KeyPrefix + timerId);
		}

		public TimeSpan GetTime(string timerId)
		{
			long ticks;
			if (!long.TryParse(PlayerPrefs.GetString(KeyPrefix + timerId), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
				return TimeSpan.Zero;
			return DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);
		}

		public TimeSpan GetRestTime(string timerId, TimeSpan period)
		{
			return TimeSpan.FromTicks(period.Ticks - GetTime(timerId).Ticks % period.Ticks);
		}
	}
}
