/*
 * Achievement lookup contract: by Game, all of them, the global ones, or a single one by id.
 */
namespace Project
{
	public interface IAchievementManager
	{
		Achievement[] GetAchievementsForGame(Game game);
		Achievement[] GetAchievements();
		Achievement GetAchievement(string id);
		Achievement[] GetGlobalAchievements();
	}
}
