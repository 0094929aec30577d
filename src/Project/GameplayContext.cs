/*
 * Tracks one play session of a game. It clones the player's stored result and clears the current
 * difficulty's entry. On every Update it refreshes that entry's completion, stars and time from
 * the score. A second clone keeps the result as it stood before play, for record checks and the
 * opened flag. FixResults writes the working result back to player progress and raises the result
 * and progress notifications.
 */
using System;
using Project.Events;

namespace Project
{
	public class GameplayContext : IGameplayContext
	{
        private DifficultyMode _difficulty = DifficultyMode.Normal;

		public GameplayContext(Game game, DifficultyMode diffMode = DifficultyMode.Normal)
		{
			_game = game;
			// The clone lets play change scores without touching stored progress until FixResults.
			// Only the current difficulty's level is cleared; the other levels keep their stored
			// values.
			_result = App.Player.Progress.GetGameResult(_game.id).MakeClone();
			_result.ResetForDifficultyLevel(App.CurrentDifficulty);
		    // This cached reference points into _result, so every change made through it lands in
		    // the result that FixResults saves.
		    _resultOfDifficultyLevel = _result.DifficultyLevels[App.CurrentDifficulty];
            
            _prevResult = App.Player.Progress.GetGameResult(_game.id).MakeClone();

            _difficulty = diffMode;
            _difficultyParameters = _game.difficulty.GetParameters(_difficulty);

            _time = new MGTime(_difficultyParameters.isInfinite);
		}

		public void Reset()
		{
			_time.Reset().SetLimit(_game.GetCurrentTimeLimit());
		    _result.DifficultyLevels[App.CurrentDifficulty].Reset();
		}

		public void Update(float baseDeltaTime)
		{
			_time.Update(baseDeltaTime);

            // Completion and stars are recomputed from the score every frame, so AddScore needs no
            // separate refresh, and a value set through Stars is overwritten on the next Update.
            _resultOfDifficultyLevel.completion = _difficultyParameters.GetCompletion(_resultOfDifficultyLevel.score);
            _resultOfDifficultyLevel.stars = _difficultyParameters.GetReachedStars(_resultOfDifficultyLevel.score);

			// duration and realDuration both take the same timer value.
			_resultOfDifficultyLevel.duration = _time.Value;
			_resultOfDifficultyLevel.realDuration = _time.Value;

			_resultOfDifficultyLevel.changedAt = DateTime.UtcNow;
		}

		public DifficultyMode Difficulty
		{
			get { return _difficulty; }

		}
        
		public MGTime Time
		{
			get { return _time; }
		}

        public Game Game
	    {
            get { return _game; }
	    }

		public int Stars
		{
            get { return _resultOfDifficultyLevel.stars; }
			set { _resultOfDifficultyLevel.stars = value; }
		}

		public GameResult Result
		{
			get { return _result; }
		}

		public GameResult PrevResult
		{
			get { return _prevResult; }
		}

		public void AddScore(int value)
        {
            _resultOfDifficultyLevel.AddScore(value);
        }

		public void CollectItem(string itemId, int amount = 1)
		{
            _resultOfDifficultyLevel.CollectedItems.AddValue(itemId, amount);
		}

		public int GetItemCount(string itemId)
		{
            return _resultOfDifficultyLevel.CollectedItems[itemId];
		}
		
		public int Score
		{
            get { return _resultOfDifficultyLevel.score; }
		}

		public void FixResults()
		{
			// The saved result carries the opened state from before play rather than whatever the
			// session entry holds.
			_resultOfDifficultyLevel.opened = _prevResult.DifficultyLevels[App.CurrentDifficulty].opened;

			// The game event fires only when progress reports a change; the progress event and the
			// stored mode are written every time.
			if (App.Player.Progress.UpdateGameResult(_game.id, _result, App.CurrentDifficulty))
			{
				Notification<GameEvent>.Notify(new GameEvent(_game, GameEvent.RESULT_CHANGED));
			}

		    Notification<PlayerEvent>.Notify(new PlayerEvent(App.Player, PlayerEvent.PROGRESS_UPDATED));

		    // Stores the highest opened difficulty as an int under current_mode in PlayerPrefs.
		    UnityEngine.PlayerPrefs.SetInt("current_mode", (int) App.Player.Progress.GetMaxOpenedDifficultyLevel());
		}

		public bool NewRecordReached()
		{
            // The comparison is strictly greater, so equalling the previous score is not a new
            // record.
            return _resultOfDifficultyLevel.score > _prevResult.DifficultyLevels[App.CurrentDifficulty].score;
		}

		public float GetCompletion ()
		{
            return _difficultyParameters.GetCompletion(_resultOfDifficultyLevel.score);
		}

		public int GetStarScore(int starNum)
		{
            return _difficultyParameters.GetStarScore(starNum);
		}

		public int GetReachedStars()
		{
            return _difficultyParameters.GetReachedStars(_resultOfDifficultyLevel.score);
		}

		private Game _game;
		private GameResult _result;
		private LevelResult _resultOfDifficultyLevel;
		private GameResult _prevResult;
        private MGTime _time;

        private DifficultyParameters _difficultyParameters;
	}
}
