/*
 * Holds a player's per-difficulty level results for one game and moves them to and from JSON with
 * Newtonsoft.Json. Opt-in serialization means only the levels dictionary is written or read.
 * Cloning serializes this object and populates a fresh default instance, so callers get a separate
 * object to edit.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Project
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class GameResult
    {
        [JsonProperty("levels")]
        private Dictionary<DifficultyMode, LevelResult> _levels = new Dictionary<DifficultyMode, LevelResult>();

        /// <summary>
        /// This replaces the field initializer, so a new result starts with one entry each for
        /// Easy, Normal and Hard. ResetForDifficultyLevel indexes the dictionary directly and
        /// throws for a mode that is not a key.
        /// </summary>
        public GameResult()
        {
            _levels = new Dictionary<DifficultyMode, LevelResult>();
            _levels.Add(DifficultyMode.Easy, new LevelResult());
            _levels.Add(DifficultyMode.Normal, new LevelResult());
            _levels.Add(DifficultyMode.Hard, new LevelResult());
        }

        public Dictionary<DifficultyMode, LevelResult> DifficultyLevels
        {
            get { return _levels; }
            set { _levels = value; }
        }

        public void Reset()
        {
            if (_levels != null)
            {
                foreach (var level in _levels.Values)
                {
                    level.Reset();
                }
            }
        }

        public void ResetForDifficultyLevel(DifficultyMode currentDifficulty)
        {
            if (_levels != null && _levels[currentDifficulty] != null)
            {
                _levels[currentDifficulty].Reset();
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public GameResult MakeClone()
        {
            GameResult result = new GameResult();
            // The copy starts from a default-filled instance and this object's JSON is laid over
            // it, so any key absent from the JSON keeps a fresh default result.
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(this), result);
            return result;
        }

        public void LoadFromJson(string str)
        {
            // Resetting first means null or empty input leaves every level reset instead of
            // keeping old values.
            Reset();

            if (string.IsNullOrEmpty(str))
                return;

            JsonConvert.PopulateObject(str, this);
        }

        public static GameResult CreateFromJson(string str)
        {
            // Unlike LoadFromJson, empty input returns null instead of a default-filled result.
            if (string.IsNullOrEmpty(str))
                return null;

            return JsonConvert.DeserializeObject<GameResult>(str);
        }
    }
}
