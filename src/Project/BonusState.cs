/*
 * Per-bonus record of whether it was initiated, the last amount taken and the UTC moment of
 * taking. Reset returns all three to their defaults.
 */
using System;

namespace Project
{
	public class BonusState
	{
		//============================
		public bool initiated;
		public int takenAmount;
		public DateTime takenDate = DateTime.MinValue;
		//============================
		public BonusState()
		{
		}
		//============================
		public void Taken(int amount)
		{
			takenAmount = amount;
			takenDate = DateTime.UtcNow;
		}
		//============================
		public TimeSpan GetElapsedTime()
		{
			// For a bonus never taken, takenDate is DateTime.MinValue, so the elapsed time spans
			// the whole calendar range and exceeds any period.
			return DateTime.UtcNow - takenDate;
		}
		//============================
		public void Reset()
		{
			initiated = false;
			takenAmount = 0;
			takenDate = DateTime.MinValue;
		}
		//============================
	}
}
