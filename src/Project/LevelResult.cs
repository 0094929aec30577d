/*
 * Holds one level's result fields and round-trips them through JSON with Json.NET. Only members
 * marked JsonProperty are written, so collected items stay in memory only.
 */
using System;
using Newtonsoft.Json;

namespace Project
{
    [System.Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class LevelResult
    {
        [JsonProperty("score")]
        public int score;

        [JsonProperty("stars")]
        public int stars;

        [JsonProperty("duration")]
        public float duration;

        [JsonProperty("realDuration")]
        public float realDuration;

        [JsonProperty("completion")]
        public float completion;

        [JsonProperty("opened")]
        public bool opened;

        [JsonProperty("justOpened")]
        public bool justOpened;

        [JsonProperty("changedAt")]
        public DateTime changedAt;

        private ItemsData _collectedItems = new ItemsData();

        public LevelResult()
        {
            
        }

        public ItemsData CollectedItems
        {
            get {
                return _collectedItems;
            }
        }

        /// <summary>
        /// Zeroes the counters, flags and items, while completion and changedAt keep their values.
        /// </summary>
        public void Reset()
        {
            score = 0;
            stars = 0;
            duration = 0;
            realDuration = 0f;
            opened = false;
            justOpened = false;
            _collectedItems.Clear();
        }

        public void AddScore(int value)
        {
            score += value;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public GameResult MakeClone()
        {
            // Clones through a JSON string, so only the opted-in fields reach the new GameResult,
            // matched by property name.
            string str = ToJson();
            GameResult r = new GameResult();
            JsonConvert.PopulateObject(str, r);
            return r;
        }

        public void LoadFromJson(string str)
        {
            // Resetting first means empty input leaves a cleared result, and keys missing from the
            // JSON keep their reset values.
            Reset();

            if(string.IsNullOrEmpty(str))
                return;
            JsonConvert.PopulateObject(str, this);
        }

        public static GameResult CreateFromJson(string str)
        {
            // Returns null for null or empty input rather than throwing.
            if(string.IsNullOrEmpty(str))
                return null;
            return JsonConvert.DeserializeObject<GameResult>(str);
        }
    }
}
