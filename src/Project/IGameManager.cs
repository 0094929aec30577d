/*
 * Game catalogue contract: look up by id, list all games, and query star counts.
 */
namespace Project
{
	public interface IGameManager
	{
		Game GetGame(string id);
		Game[] GetAllGames();
		int GetTotalStarsCount();
		int GetMaxRequaredStarsCount();
		int GetRequiredStars(Game game, DifficultyMode mode);
	}
}
