/*
 * Holds the goods for days 1 to 5 of the daily bonus. current loads the DailyBonusSettings asset
 * from Resources on first use and creates an empty instance if that fails, so it never returns
 * null.
 */
using UnityEngine;


namespace Project
{
	public class DailyBonusSettings : ScriptableObject
	{
		private static DailyBonusSettings _current = null;

		public Project.Good day1Item;
		public Project.Good day2Item;
		public Project.Good day3Item;
		public Project.Good day4Item;
		public Project.Good day5Item;

		public static DailyBonusSettings current {
			get {
				if (_current == null)
				    _current = Resources.Load<DailyBonusSettings>("DailyBonusSettings");
				
				if (_current == null)
				    _current = ScriptableObject.CreateInstance<DailyBonusSettings>();
				
				return _current;
			}
		}
	}
}
