/*
 * Holds a serialized array of per-level values: a level time, an object count, and from/to pairs
 * for the show time and for the delay between shows. GetLevelSettings returns the array itself.
 */
using System;
using Games.MashaBerries.Managers.Settings;
using UnityEngine;

namespace Games.MashaBerries.Managers.GameManager.Settings
{
    public class GameSettings : SettingsBase
    {
        [Serializable]
        public class LevelSettings
        {
            public float levelTime;
            public int objectsCount;
            public float showTimeFrom;
            public float showTimeTo;
            public float delayBetweenShowsFrom;
            public float delayBetweenShowsTo;
        }

        protected override void InitializeInherit(SettingsBase key)
        {
        }

        public LevelSettings[] levelSettings;

        public LevelSettings[] GetLevelSettings()
        {
            return levelSettings;
        }
    }
}
