/*
 * Asset that describes a bonus: the good it grants, amount limits and the refill period. Its id is
 * the asset name.
 */
using System;
using UnityEngine;
using Project;

namespace Project.Bonuses
{
	public class BonusInfo : ScriptableObject
	{
		public string id { get { return name; } }

		[Tooltip("Товар, который будет презентоваться")]
		public Good good;
		
		[Tooltip("Максимальное количество товара")]
		public int maximumAmount = 10;
		
		[Tooltip("Количество товара, при котором начинать отсчет")]
		public int thresholdAmount;

		[Header("Период")]
		[Tooltip("Часы")]
		public int periodInHours;

		[Tooltip("Минуты")]
		public int periodInMinutes = 30;

		[Tooltip("Секунды")]
		public int periodInSeconds;

		/// <summary>
		/// Defaults give 30 minutes. TimeSpan normalizes the fields, so 1 h, 90 min and 0 s gives
		/// 2:30:00.
		/// </summary>
		public TimeSpan GetPeriod()
		{
			return new TimeSpan(periodInHours, periodInMinutes, periodInSeconds);
		}
		
		/// <summary>
		/// Runtime-only flag, since Unity does not serialize a private field like this.
		/// BonusMaximumReachedChecker polls it and clears it.
		/// </summary>
		bool _maximumReached;
		public bool MaximumReached
		{
			get { return _maximumReached; }
			set { _maximumReached = value; }
		}
	}
}
