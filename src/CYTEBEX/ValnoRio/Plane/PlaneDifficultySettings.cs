/*
 * Returns the airplane game's parameter set for App.CurrentDifficulty. Easy and Normal map to
 * their own sets, and any other mode falls back to the hard set.
 */
using UnityEngine;

using Project;
using Project.GameSettings;

namespace CYTEBEX.ValnoRio.Plane {
	public class PlaneDifficultySettings : GameDifficultySettingsBase {

		#region Editor variables

		[Header("Настройки сложности")]
		public PlaneGameParameters easy;
		public PlaneGameParameters normal;
		public PlaneGameParameters hard;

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
