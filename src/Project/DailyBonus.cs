using System;
using Project.Services;
using UnityEngine;

namespace Project
{
	[Serializable]
	public class DailyBonus : ISyncData
	{
		public static readonly DailyBonus Current = new DailyBonus();

		public DateTime lastTakenDate;
		public int continualTakeTimes;


		string ISyncData.GetSyncData (IObjectSerializer serializer)
		{
			return serializer.SerializeObject(this);
		}
		
		void ISyncData.SetSyncData (IObjectSerializer serializer, string data)
		{
			serializer.PopulateObject(this, data);
		}


		public bool IsTakenToday()
		{
			// Uses the UTC calendar date, so the day changes at UTC midnight and not at local
			// midnight.
			return lastTakenDate.Date == DateTime.UtcNow.Date;
		}

		public bool CanTakeToday(int day, int maxDays)
		{
			// The streak day is capped at maxDays. Example: maxDays 5 and streak 7 means only day
			// 5 or later can be taken. After a gap the streak starts again at day 1.
			int streak = (DateTime.UtcNow.Date - lastTakenDate.Date).Days > 1 ? 0 : continualTakeTimes;
			return !IsTakenToday() && Mathf.Min(streak+1, maxDays) == Mathf.Min(day, maxDays);
		}

		public void Taken()
		{
			// если вчера не было - начинаем с начала
			int dayDiff = (DateTime.UtcNow.Date - lastTakenDate.Date).Days;
			Debug.Log("dayDiff: " + dayDiff);
			// Only a consecutive day adds to the streak; a repeat on the same day (0) leaves it as
			// is, and the first take or one after a gap counts as day 1.
			if (dayDiff == 1)// вчера - просто +1
				continualTakeTimes++;
			else if (dayDiff > 1)
				continualTakeTimes = 1;

			lastTakenDate = DateTime.UtcNow;
		}

	}
}
