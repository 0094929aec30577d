/*
 * Returns one of three serialized parameter sets by the app's current difficulty: Easy and Normal
 * map directly, and any other mode falls through to the hard set.
 */
using Project;
using Project.GameSettings;
using UnityEngine;

namespace CYTEBEX.ValnoRio.Bees
{
    public class BeesDifficultySettings : GameDifficultySettingsBase
    {
        [Header("Настройки сложности")]
        public BeesGameParameters easy;
        public BeesGameParameters normal;
        public BeesGameParameters hard;

        public override GameParametersBase GetCurrentSettings()
        {
            if (App.CurrentDifficulty == DifficultyMode.Easy) return easy;
            if (App.CurrentDifficulty == DifficultyMode.Normal) return normal;
            return hard;
        }
    }
}
