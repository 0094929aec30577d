/*
 * Holds one set of river game parameters for each difficulty and returns the set that matches the
 * app's current difficulty.
 */
using Project;
using Project.GameSettings;
using UnityEngine;

namespace CYTEBEX.ValnoRio.River
{
	public class RiverDifficultySettings : GameDifficultySettingsBase
	{
		//-------------------------------------------------------------------------------------------------
		[Header("Настройки сложности")]
		public Games.River.RiverGameParameters easy;
		public Games.River.RiverGameParameters normal;
		public Games.River.RiverGameParameters hard;

		//-------------------------------------------------------------------------------------------------
		public override GameParametersBase GetCurrentSettings()
		{
			if (App.CurrentDifficulty == DifficultyMode.Easy)
				return easy;
			if (App.CurrentDifficulty == DifficultyMode.Normal)
				return normal;

			// Any mode that is neither Easy nor Normal falls through to the hard parameters.
			return hard;
		}
	}
}
