/*
 * Player progress contract covering per-game results, opened and just-opened states per game and
 * difficulty, difficulty unlock queries, completed achievements, and read-only totals for stars,
 * score and played time. Sync takes another IPlayerProgress, and ChangedAt exposes a DateTime.
 */
using System;

namespace Project
{
	public interface IPlayerProgress
	{
		void Reset();
		string[] GetGameNames();
		GameResult GetGameResult(string gameId);
		LevelResult GetGameLevelResult(string gameId, DifficultyMode mode);
		int GetDifficultyLevelStarsCount(DifficultyMode mode);
		bool DifficultyLevelIsOpened(DifficultyMode mode);
		bool DifficultyLevelIsJustOpened(DifficultyMode mode);
		DifficultyMode GetMaxOpenedDifficultyLevel();
		bool UpdateGameJustOpenedState(string gameId, DifficultyMode mode, bool state);
		bool UpdateGameOpenedState(string gameId, DifficultyMode mode, bool state);
		bool GameIsOpened(string gameId, DifficultyMode mode);
		/// <summary>
		/// The parameters are named id and currentDifficulty here, unlike GameIsOpened, but the
		/// types are the same.
		/// </summary>
		bool GameIsJustOpened(string id, DifficultyMode currentDifficulty);
		bool UpdateGameResult(string gameId, GameResult newResult, DifficultyMode mode);
		string[] GetCompletedAchievements();
		bool AchievementIsCompleted(string achievementId);
		void CompleteAchievement(string achievementId);
		void Sync(IPlayerProgress other);
		int Stars
		{
			get;
		}
		int TotalScore
		{
			get;
		}
		int TotalStars
		{
			get;
		}
		float PlayedTime
		{
			get;
		}
		DateTime ChangedAt
		{
			get;
		}
	}
}
