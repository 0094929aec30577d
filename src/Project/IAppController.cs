/*
 * Central application contract exposing read-only subsystems (input, achievements, games, player,
 * bonus states), navigation with history, running and loading games, and choosing difficulty, with
 * a read-only CurrentDifficulty.
 */
using Project.Controllers;

namespace Project
{
	public interface IAppController
	{
		bool IsFirstRun
		{
			get;
		}
		IAppInput Input
		{
			get;
		}
		IAchievementManager AchievementManager
		{
			get;
		}
		IGameManager GameManager
		{
			get;
		}
		IPlayer Player
		{
			get;
		}
		IBonusStateManager BonusStateManager
		{
			get;
		}
		void Navigate(NavigationInfo info);
		void NavigateBack();
		void NavigationHistoryClear();
		void RunGame(Game game, bool isGoodAlreadyConsumed, bool goToShop);
		bool ConsumeRunGameProduct();
		void LoadGame(Game game, SelectGameController selectGameController);
		void ChangeDifficulty(DifficultyMode mode);
		DifficultyMode CurrentDifficulty
		{
			get;
		}
	}
}
