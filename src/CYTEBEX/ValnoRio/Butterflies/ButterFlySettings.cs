/*
 * Holds three serialized butterfly parameter sets, one per difficulty, and returns whichever
 * matches the app's current difficulty when asked for the current settings.
 */
using UnityEngine;
using System;
using Project.GameSettings;

namespace CYTEBEX.ValnoRio.Butterflies
{
    public class ButterfliesDifficultySettings : GameDifficultySettingsBase
    {
        [Header("Настройки сложности")]
        public ButterfliesGameParameters easy;
        public ButterfliesGameParameters normal;
        public ButterfliesGameParameters hard;

        /// <summary>
        /// Easy and Normal each get their own set, and every other mode, Hard included, falls
        /// through to the hard set.
        /// </summary>
        public override GameParametersBase GetCurrentSettings()
        {
            if (Project.App.CurrentDifficulty == Project.DifficultyMode.Easy) return easy;
            if (Project.App.CurrentDifficulty == Project.DifficultyMode.Normal) return normal;

            return hard;
        }
    }

    [Serializable]
    public class ButterfliesGameParameters : GameParametersBase
    {
        public float showTime;
        public float rotationSpeed;
        public int tutorialNumberFrom;
        public int tutorialNumberTo;
    }
}
