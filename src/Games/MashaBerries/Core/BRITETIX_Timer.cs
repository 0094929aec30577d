using System;
using UnityEngine;

namespace Games.MashaBerries.Core
{
	/// <summary>
	/// A one-shot countdown on the real-time clock. A fresh timer is ready; Wait arms it for a
	/// number of seconds and returns the timer, so "new BRITETIX_Timer().Wait(3)" can be chained.
	/// Pause freezes the time left and Resume carries on from it.
	/// </summary>
	public class BRITETIX_Timer
	{
		private double startTimeInMs;
		private double durationInMs;
		private double pauseTimeInMs;
		private bool isPaused;

		public BRITETIX_Timer()
		{
		}

		/// <summary>
		/// Re-arms the timer for the given seconds from now. A paused timer stays paused and
		/// starts counting the new wait on Resume.
		/// </summary>
		public BRITETIX_Timer Wait(double seconds)
		{
			return Wait(seconds, false);
		}

		/// <summary>
		/// As Wait(seconds); with clearPause set, a pause is dropped and the wait counts at once.
		/// </summary>
		public BRITETIX_Timer Wait(double seconds, bool clearPause)
		{
			if (clearPause)
			{
				this.isPaused = false;
			}
			this.startTimeInMs = GetNowInMs();
			this.pauseTimeInMs = this.startTimeInMs;
			this.durationInMs = seconds * 1000d;
			return this;
		}

		public bool IfReady()
		{
			return GetLeftTimeInMs() <= 0;
		}

		public void Pause()
		{
			if (this.isPaused)
			{
				return;
			}
			this.isPaused = true;
			this.pauseTimeInMs = GetNowInMs();
		}

		public void Resume()
		{
			if (!this.isPaused)
			{
				return;
			}
			this.isPaused = false;
			// The start moves forward by the paused span, so the time left is what it was.
			this.startTimeInMs += GetNowInMs() - this.pauseTimeInMs;
		}

		public bool IfPaused()
		{
			return this.isPaused;
		}

		/// <summary>
		/// Milliseconds left; zero or less once the wait has passed.
		/// </summary>
		public double GetLeftTimeInMs()
		{
			return this.durationInMs - GetElapsedInMs();
		}

		/// <summary>
		/// Whole seconds left, rounded down; 0 once the wait has passed.
		/// </summary>
		public int GetLeftTimeInS()
		{
			return Math.Max(0, (int)Math.Floor(GetLeftTimeInMs() / 1000d));
		}

		/// <summary>
		/// Share of the wait that has passed: 0 at the start, 1 or more once done.
		/// </summary>
		public double GetPercentInDouble()
		{
			if (this.durationInMs <= 0)
			{
				return 1d;
			}
			return GetElapsedInMs() / this.durationInMs;
		}

		private double GetElapsedInMs()
		{
			return (this.isPaused ? this.pauseTimeInMs : GetNowInMs()) - this.startTimeInMs;
		}

		private static double GetNowInMs()
		{
			return Time.realtimeSinceStartup * 1000d;
		}
	}
}
