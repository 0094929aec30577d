/*
 * Chooses one of three inspector-set parameter blocks by the app's current difficulty and returns
 * it as the game's parameters.
 */
using Project.GameSettings;
using UnityEngine;

namespace CYTEBEX.QuaneVex.Dumplings {
    public class DumplingsDifficultySettings : GameDifficultySettingsBase {

        [Header("Настройки сложности")]
        public DumplingsGameParameters easy;        
        public DumplingsGameParameters normal;       
        public DumplingsGameParameters hard;      

        public override GameParametersBase GetCurrentSettings() {
            if(Project.App.CurrentDifficulty == Project.DifficultyMode.Easy) {
                return easy;
            }
            if(Project.App.CurrentDifficulty == Project.DifficultyMode.Normal) {
                return normal;
            }
            // Any mode that is neither Easy nor Normal, Hard included, gets the hard set.
            return hard;
        }
    }
}
