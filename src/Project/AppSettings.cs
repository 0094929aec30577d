using UnityEngine;

namespace Project
{
	/// <summary>
	/// App-wide settings asset (Resources "AppSettings"), loaded once like DailyBonusSettings.
	/// </summary>
	public class AppSettings : ScriptableObject
	{
		private static AppSettings _current = null;

		public NavigationInfo mainInAppNavigation;
		public Good goodRequiredForPlayGame;
		public Bonuses.BonusInfo firstRunBonus;
		public string androidRateUrl;
		public string iosRateUrl;
		public DifficultyLevels difficulty;

		public static AppSettings current {
			get {
				if (_current == null)
					_current = Resources.Load<AppSettings>("AppSettings");

				if (_current == null)
					_current = ScriptableObject.CreateInstance<AppSettings>();

				return _current;
			}
		}
	}
}
