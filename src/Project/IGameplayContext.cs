/*
 * Per-round gameplay contract: time update, reset, score and item collection, result and star
 * queries, read-only difficulty, game, results, score and time, and settable Stars.
 */
namespace Project
{
	public interface IGameplayContext
	{
		void Update(float baseDeltaTime);
		void Reset();
		void AddScore(int value);
		void CollectItem(string itemId, int amount = 1);
		int GetItemCount(string itemId);
		bool NewRecordReached();
		void FixResults();
		float GetCompletion();
		int GetStarScore(int starNum);
		int GetReachedStars();
		DifficultyMode Difficulty
		{
			get;
		}
		Game Game
		{
			get;
		}
		GameResult Result
		{
			get;
		}
		GameResult PrevResult
		{
			get;
		}
		int Score
		{
			get;
		}
		int Stars
		{
			get;
			set;
		}
		MGTime Time
		{
			get;
		}
	}
}
