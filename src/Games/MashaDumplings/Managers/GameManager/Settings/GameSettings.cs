/*
 * Stores the per-level parameters that GameManager steps through by index, one LevelSettings entry
 * per level.
 */
using System;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.Settings;

namespace Games.MashaDumplings.Managers.GameManager.Settings
{
	public class GameSettings : SettingsBase
	{
		public LevelSettings[] levelSettings;

		public GameSettings() { }

		protected override void InitializeInherit(GameEngineToken token)
		{

		}

		public LevelSettings[] GetLevelSettings()
		{
			return levelSettings;
		}

		[Serializable]
		public class LevelSettings
		{
			/// <summary>
			/// Seconds the level lasts; GameManager passes this to the level timer's Wait.
			/// </summary>
			public float levelTime;

			public int objectsCount;

			public float showTimeFrom;
			public float showTimeTo;
			public float delayBetweenShowsFrom;
			public float delayBetweenShowsTo;
		}
	}
}
