/*
 * Stores a player's saved progress: per-game results by id, completed achievements, and running
 * totals, with only the marked fields serialized to JSON. Changes are wrapped in
 * BeginUpdate/EndUpdate pairs; when the outermost pair closes, Stars is recomputed from the stored
 * per-level stars and the change time is stamped. Results are read through GetGameResult, which
 * creates missing entries, and are written by copying a whole GameResult through JSON into the
 * stored object. Remote data arrives through ISyncData and is merged by Sync.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using Project;

namespace Project
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PlayerProgress : IPlayerProgress, ISyncData
    {
        /// <summary>
        /// Nesting depth of open updates. It is not serialized, so a loaded object starts at zero.
        /// </summary>
        private int _updateCounter;

        /// <summary>
        /// Parses the incoming JSON into a fresh object and merges it with Sync instead of
        /// populating this one, so local values are combined with remote ones rather than
        /// overwritten. A parse or merge exception is logged and swallowed; EndUpdate in finally
        /// keeps the counter balanced, so Stars is still recomputed.
        /// </summary>
        void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            PlayerProgress syncTarget = new PlayerProgress();
            BeginUpdate();
            try
            {
                serializer.PopulateObject(syncTarget, data);
                Sync(syncTarget);
            }
            catch(Exception exc)
            {
                Debug.LogException(exc);
            }
            finally
            {
                EndUpdate();
            }
            
        }

        string ISyncData.GetSyncData(IObjectSerializer serializer)
        {
            return serializer.SerializeObject(this);
        }

        #region представление данных

        /// <summary>
        /// The JsonProperty names are the keys in the saved data; changing one stops data stored
        /// under the old key from loading into that field.
        /// </summary>
        [JsonProperty("stars")]
        int _stars;
       
        [JsonProperty("totalStars")]
        int _totalStars;

        [JsonProperty("totalScore")]
        int _totalScore;

        [JsonProperty("playedTime")]
        float _playedTime;

        [JsonProperty("changedAt")]
        DateTime _changedAt;

        [JsonProperty("games")]
        Dictionary<string, GameResult> _games = new Dictionary<string, GameResult>();

        [JsonProperty("achievements")]
        Dictionary<string, bool> _achievements = new Dictionary<string, bool>();

        #endregion

        /// <summary>
        /// Derived value: the sum of stars in every stored level, rebuilt at the outermost
        /// EndUpdate. For two levels holding 2 and 3 stars it is 5, whatever TotalStars holds.
        /// </summary>
        public int Stars
        {
            get { return _stars; }
        }

        public int TotalStars
        {
            get { return _totalStars; }
        }

        public int TotalScore
        {
            get { return _totalScore; }
        }

        public float PlayedTime
        {
            get { return _playedTime; }
        }

        public System.DateTime ChangedAt
        {
            get { return _changedAt; }
        }


        public void BeginUpdate()
        {
            _updateCounter++;
        }

        /// <summary>
        /// An EndUpdate with no open update does nothing. With two nested BeginUpdate calls the
        /// counter goes to 2, then to 1 with no recompute, then to 0, where _stars is rebuilt and
        /// _changedAt is set to UTC now.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCounter > 0)
            {
                _updateCounter--;
                if (_updateCounter == 0)
                {
                    _stars = 0;
                    foreach (GameResult game in _games.Values)
                    {
                        foreach (var level in game.DifficultyLevels.Values)
                        {
                            _stars += level.stars;
                        }
                    }

                    _changedAt = System.DateTime.UtcNow;
                }
            }
        }

        public bool IsUpdating()
        {
            return _updateCounter > 0;
        }

        /// <summary>
        /// The Begin/End pair makes the outermost EndUpdate stamp the time and rebuild Stars, which
        /// is 0 after the clears. Inside an outer update, both steps wait for that update to close.
        /// </summary>
        public void Reset()
        {
            BeginUpdate();
            _totalScore = 0;
            _totalStars = 0;
            _playedTime = 0;
            _stars = 0;
            _changedAt = System.DateTime.UtcNow;
            _games.Clear();
            _achievements.Clear();
            EndUpdate();
        }

        /// <summary>
        /// Метод возвращает имена сыгранных игр.
        /// </summary>
        public string[] GetGameNames()
        {
            List<string> res = new List<string>();
            res.AddRange(_games.Keys);
            return res.ToArray();

        }

        /// <summary>
        /// Метод возвращает уровни сложности для игры.
        /// </summary>
        public GameResult GetGameResult(string gameId)
        {
            if(string.IsNullOrEmpty(gameId))
            {
                return null;
            }
            GameResult res;
            if (!_games.TryGetValue(gameId, out res))
            {
                res = new GameResult();
                _games.Add(gameId, res);
            }
            return res;
        }

        public LevelResult GetGameLevelResult(string gameId, DifficultyMode mode)
        {
            if(string.IsNullOrEmpty(gameId))
            {
                return null;
            }
            GameResult res;
            if (!_games.TryGetValue(gameId, out res))
            {
                res = new GameResult();
                _games.Add(gameId, res);
            }
            return res.DifficultyLevels[mode];
        }

        public int GetDifficultyLevelStarsCount(DifficultyMode mode)
        {
            int starCount = 0;
            foreach (GameResult game in _games.Values)
            {
                LevelResult level = game.DifficultyLevels[mode];
                starCount += level.stars;
            }
           return starCount;
        }

        /// <summary>
        /// Метод возвращает открыта ли указанная игра.
        /// </summary>
        public bool GameIsOpened(string gameId, DifficultyMode mode)
        {
            return GetGameResult(gameId).DifficultyLevels[mode].opened;
        }

        public bool GameIsJustOpened(string gameId, DifficultyMode mode)
        {
            return GetGameResult(gameId).DifficultyLevels[mode].justOpened;
        }


        /// <summary>
        /// True when at least one game has this mode opened and not just opened, so a mode whose
        /// openings are all just-opened does not count yet. With no stored games it returns false.
        /// </summary>
        public bool DifficultyLevelIsOpened(DifficultyMode mode)
        {
            string[] gameIds = GetGameNames();

            foreach (string id in gameIds)
            {
                LevelResult result = GetGameLevelResult(id, mode);
                if (result.opened && !result.justOpened)
                {
                    return true;

                }

            }

            return false;

        }

        public bool DifficultyLevelIsJustOpened(DifficultyMode mode)
        {
            string[] gameIds = GetGameNames();
            // Reads only the first name that GetGameNames returns, so the answer depends on that
            // one game alone.
            LevelResult res = GetGameLevelResult(gameIds[0], mode);
            return res.justOpened;
        }

        /// <summary>
        /// Returns the last mode, in App.GetDifficultiesTypes order, that DifficultyLevelIsOpened
        /// accepts; the qualifying modes need not be consecutive. If none qualifies, the result is
        /// Easy.
        /// </summary>
        public DifficultyMode GetMaxOpenedDifficultyLevel()
        {
            //Перебор уровней сложности игры
            DifficultyMode lastDifficulty = DifficultyMode.Easy;
            DifficultyMode[] modi = App.GetDifficultiesTypes();
            foreach (var mode in modi)
            {
                if (DifficultyLevelIsOpened(mode))
                {
                    lastDifficulty = mode;
                }

            }

            return lastDifficulty;

        }

        /// <summary>
        /// Метод обновляет результат игры для уровня сложности
        /// </summary>
        /// <returns><c>true</c>, Если результат игры обновлён. Иначе <c>false</c>.</returns>
        /// <param name="gameId">Game identifier.</param>
        /// <param name="newResult">New result.</param>
        /// <param name="mode">Mode.</param>
        public bool UpdateGameResult(string gameId, GameResult newResult, DifficultyMode mode)
        {
            if (newResult == null)
            {
                return false;
            }
            _totalScore += newResult.DifficultyLevels[mode].score;
            _totalStars += newResult.DifficultyLevels[mode].stars;
            _playedTime += newResult.DifficultyLevels[mode].duration;
            

            GameResult oldResult = GetGameResult(gameId);
            if (newResult.DifficultyLevels[mode].score > oldResult.DifficultyLevels[mode].score)
            {
                BeginUpdate();
                // Copies through JSON into the object already in the dictionary, so the stored
                // instance remains the same object.
                oldResult.LoadFromJson(newResult.ToJson());
                EndUpdate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Метод обновляет состояние открыта ли игра.
        /// </summary>
        public bool UpdateGameOpenedState(string gameId, DifficultyMode mode, bool state)
        {
            GameResult oldResult = GetGameResult(gameId);
            Project.Game game = App.GameManager.GetGame(gameId);
			GameResult clone = oldResult.MakeClone();

            if (oldResult.DifficultyLevels[mode].opened != state)
            {
                BeginUpdate();
                clone.DifficultyLevels[mode].opened = state;

                if(clone.DifficultyLevels[mode].opened)
                {
                    Hashtable eventParams = new Hashtable();
                    Hashtable unlockGame = new Hashtable();
                    unlockGame[App.CurrentDifficulty.ToString()] = (int)(App.Player.Progress.PlayedTime/60);
                    eventParams["unlock_game"] =  unlockGame;
				    Analytics.AnalyticsService.LogEvent(game.name, eventParams);
                }
                clone.DifficultyLevels[mode].changedAt = System.DateTime.UtcNow;


                oldResult.LoadFromJson(clone.ToJson());

                
                EndUpdate();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Обновляет состояние был ли игра только что открыта
        /// </summary>
        /// <returns><c>true</c>, Если обновлено. Иначе <c>false</c>.</returns>
        /// <param name="gameId">Game identifier.</param>
        /// <param name="state">If set to <c>true</c> state.</param>
        public bool UpdateGameJustOpenedState(string gameId, DifficultyMode mode, bool state)
        {
            GameResult oldResult = GetGameResult(gameId);
			GameResult clone = oldResult.MakeClone();

            if (oldResult.DifficultyLevels[mode].justOpened != state)
            {
                BeginUpdate();
                clone.DifficultyLevels[mode].justOpened = state;
                clone.DifficultyLevels[mode].changedAt = System.DateTime.UtcNow;
                oldResult.LoadFromJson(clone.ToJson());
                EndUpdate();
                return true;

            }

            return false;
        }

        public string[] GetCompletedAchievements()
        {
			List<string> res = new List<string>();

			foreach (var achievement in _achievements)
            {
				if (achievement.Value)
                {
					res.Add(achievement.Key);	
                }
            }

			return res.ToArray();

        }

        public bool AchievementIsCompleted(string achievementId)
        {
            bool result;
            if(!string.IsNullOrEmpty(achievementId) && _achievements.TryGetValue(achievementId, out result))
            {
                return result;
            }
            return false;
        }

        public void CompleteAchievement(string achievementId)
        {
            if (string.IsNullOrEmpty(achievementId))
            {
                return;
            }
            _achievements[achievementId] = true;
        }

        /// <summary>
        /// Merge rules: each total takes the larger of the two values, each game goes through
        /// SyncGameResult, and every achievement completed on either side stays completed. The
        /// enclosing update makes Stars be rebuilt after all games are merged.
        /// </summary>
        public void Sync(IPlayerProgress other)
        {
            BeginUpdate();
            _totalScore = Mathf.Max(_totalScore, other.TotalScore);
            _totalStars = Mathf.Max(_totalStars, other.TotalStars);

            foreach (var gameId in other.GetGameNames())
            {
                GameResult otherResult = other.GetGameResult(gameId);
                SyncGameResult(gameId, otherResult);
            }

            foreach (var achievementId in other.GetCompletedAchievements())
            {
                CompleteAchievement(achievementId);
            }

            EndUpdate();

        }

        /// <summary>
        /// A stored game is replaced when any mode has a higher incoming score or a different
        /// opened flag. The whole incoming result is copied, all modes included, not just the modes
        /// that triggered the update.
        /// </summary>
        private void SyncGameResult(string gameId, GameResult newResult)
        {
            if (newResult == null)
            {
                return;
            }

            var oldResult = GetGameResult(gameId);
            bool needUpdate = false;
            foreach (var mode in App.GetDifficultiesTypes())
            {
                if (newResult.DifficultyLevels[mode].score > oldResult.DifficultyLevels[mode].score ||
                    newResult.DifficultyLevels[mode].opened != oldResult.DifficultyLevels[mode].opened)
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                BeginUpdate();
                oldResult.LoadFromJson(newResult.ToJson());
                EndUpdate();
            }

        }
    }
}
