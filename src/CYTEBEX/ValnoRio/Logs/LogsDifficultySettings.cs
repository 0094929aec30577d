/*
 * Picks the logs game's parameter set for the current App difficulty. Easy and Normal return their
 * own inspector-assigned sets, and every other mode, not only Hard, gets the hard set.
 */
using UnityEngine;

using Project;
using Project.GameSettings;
using CYTEBEX.ValnoRio;

namespace CYTEBEX.ValnoRio.Logs {
	public class LogsDifficultySettings : GameDifficultySettingsBase {

		#region Editor variables

		[Header("Настройки сложности")]
		public LogsGameParameters easy;
		public LogsGameParameters normal;
		public LogsGameParameters hard;

		#endregion
		
		public override GameParametersBase GetCurrentSettings(){
			if(App.CurrentDifficulty == DifficultyMode.Easy){
				return easy;
			}else if(App.CurrentDifficulty == DifficultyMode.Normal){
				return normal;
			} else {
				return hard;
			}
		}
	}
}
