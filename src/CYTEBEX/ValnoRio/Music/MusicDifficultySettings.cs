/*
 * Returns the parameter set that matches App.CurrentDifficulty: Easy gives easy, Normal gives
 * normal, and any other mode gives hard.
 */
using Project;
using Project.GameSettings;
using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio.Music
{
	public class MusicDifficultySettings : GameDifficultySettingsBase
	{
		[Header("Настройки сложности")]
		public MusicGameParameters easy;
		public MusicGameParameters normal;
		public MusicGameParameters hard;

		public override GameParametersBase GetCurrentSettings()
		{
			if (App.CurrentDifficulty == DifficultyMode.Easy)
				return easy;
			if (App.CurrentDifficulty == DifficultyMode.Normal)
				return normal;
			// Any difficulty value other than Easy or Normal falls through to hard.
			return hard;
		}
	}

	[Serializable]
	public class MusicGameParameters : GameParametersBase
	{
		public float speedMultiplier;
		public int notesFrom;
		public int notesTo;
		public int singleRowNotesFrom;
		public int singleRowNotesTo;
	}
}
