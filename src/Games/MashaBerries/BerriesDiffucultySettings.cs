/*
 * Picks one of three serialized parameter sets for the berries game according to the app's current
 * difficulty mode, which the game reads through the base class's GetCurrentSettings.
 */
using Project.GameSettings;
using UnityEngine;

namespace Games.MashaBerries
{
    public class BerriesDiffucultySettings : GameDifficultySettingsBase
    {
        [Header("Настройки сложности")]
        public BerriesGameParameters easy;
        public BerriesGameParameters normal;
        public BerriesGameParameters hard;

        public override GameParametersBase GetCurrentSettings()
        {
            switch (Project.App.CurrentDifficulty)
            {
                case Project.DifficultyMode.Easy:
                    return easy;
                case Project.DifficultyMode.Normal:
                    return normal;
                case Project.DifficultyMode.Hard:
                    return hard;
            }

            // Any difficulty value that matches none of the cases above falls back to the hard
            // parameters.
            return hard;
        }
    }
}
