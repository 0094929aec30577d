/*
 * Difficulty settings for the photo hunt game: GetCurrentSettings returns the easy or the normal
 * parameter set to match App.CurrentDifficulty, and the hard set for any other mode.
 */
using UnityEngine;
using System;
using Project;
using Project.GameSettings;

namespace Games.Photohunt
{
	public class PhotoDifficultySettings : GameDifficultySettingsBase
	{
		[Header ("Настройки сложности")]
		public PhotohuntGameParameters easy;
		public PhotohuntGameParameters normal;
		public PhotohuntGameParameters hard;

		public override GameParametersBase GetCurrentSettings ()
		{
			if (App.CurrentDifficulty == DifficultyMode.Easy)
			{
				return easy;
			}
			if (App.CurrentDifficulty == DifficultyMode.Normal)
			{
				return normal;
			}
			return hard;
		}
	}

	[Serializable]
	public class PhotohuntGameParameters : GameParametersBase
	{
		public int slotsCount;
		public int objectsCount;
		public float showTime;
	}
}
