/*
 * Holds per-difficulty hockey parameters and returns the set that matches the app's current
 * difficulty.
 */
using System;
using UnityEngine;
using Project;using Project.GameSettings;

namespace CYTEBEX.QuaneVex.Hockey {
	public class HockeyDifficultySettings : GameDifficultySettingsBase {
		[Header("Настройки сложности")]

		public HockeyGameParameters easy;
		public HockeyGameParameters normal;
		public HockeyGameParameters hard;

		public override GameParametersBase GetCurrentSettings() {
			// Any mode other than Easy or Normal, including unlisted values, falls through to the
			// hard set.
			switch (App.CurrentDifficulty) {
				case DifficultyMode.Easy: return easy;
				case DifficultyMode.Normal: return normal;
			}
			return hard;
		}
	}

	[Serializable]
	public class HockeyGameParameters : GameParametersBase {
		public float pinguinSpeed;
		public float pinguinSpeedIncrease;
	}
}
