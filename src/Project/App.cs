/*
 * Gives the rest of the game static access to one application controller. Most members simply
 * forward to the IAppController stored in Controller, so it must be assigned before they are used.
 * The difficulty helpers build on CurrentDifficulty, which is also read through that controller.
 */
using UnityEngine;
using Project.Controllers;

namespace Project
{
	public class App
	{
		private static IAppController _controller = null;
		/// <summary>
		/// A shared nesting counter that callers Enter and Exit to block input. It does not depend
		/// on the controller, so it works before Controller is set.
		/// </summary>
		private static Area _inputBlock = new Area();

		/// <summary>
		/// Главный контроллер приложения
		/// </summary>
		public static IAppController Controller
		{
			get
			{
				return _controller;
			}

			set
			{
				_controller = value;
			}
		}

		/// <summary>
		/// Блокировка пользовательского ввода
		/// </summary>
		public static Area InputBlock
		{
			get
			{
				return _inputBlock;
			}
		}

		public static bool IsFirstRun
		{
			get
			{
				return _controller.IsFirstRun;
			}
		}

		public static IAppInput Input
		{
			get
			{
				return _controller.Input;
			}
		}

		public static IAchievementManager AchievementManager
		{
			get
			{
				return _controller.AchievementManager;
			}
		}

		public static IGameManager GameManager
		{
			get
			{
				return _controller.GameManager;
			}
		}

		public static IPlayer Player
		{
			get
			{
				return _controller.Player;
			}
		}

	    public static IBonusStateManager BonusStateManager
        {
	        get
	        {
			    return _controller.BonusStateManager;
		    }
	    }


		/// <summary>
		/// Перейти на другую страницу
		/// </summary>
		/// <param name="info">Info.</param>

		public static void Navigate(NavigationInfo info)
		{
			_controller.Navigate(info);
		}

		public static void NavigateBack()
		{
			_controller.NavigateBack ();
		}

		public static void NavigationHistoryClear()
		{
			_controller.NavigationHistoryClear ();
		}

		public static bool ConsumeRunGameProduct()
		{
			return _controller.ConsumeRunGameProduct();
		}

		public static void RunGame(Game game, bool isGoodAlreadyConsumed, bool goToShop)
		{
			_controller.RunGame(game,isGoodAlreadyConsumed, goToShop);
		}

		public static void LoadGame(Game game, SelectGameController selectGameController)
		{
			App.Controller.LoadGame(game, selectGameController);
		}

		public static void ShowHelp(GameObject sender, int helpId)
		{
		}


		public static void ChangeDifficulty(DifficultyMode mode)
		{
			App.Controller.ChangeDifficulty(mode);
		}

		public static DifficultyMode CurrentDifficulty
		{
			get
			{
				return App.Controller.CurrentDifficulty;
			}
		}
		
		/// <summary>
		/// Все возможные режимы игры 
		/// </summary>
		public static DifficultyMode[] GetDifficultiesTypes()
		{
			// The order matters: NextDifficultyMode steps through this array, and
			// DifficultySettings.GetParametersList returns its parameters in the same easy,
			// normal, hard order.
			return new DifficultyMode[] {DifficultyMode.Easy, 
										  DifficultyMode.Normal, 
									  	  DifficultyMode.Hard};
		}
		
		/// <summary>
		/// Получить следующий режим игры
		/// </summary>
		/// <returns>Следующий режим игры</returns>
		public static DifficultyMode NextDifficultyMode()
		{
			// Returns the mode after the current one, so Easy gives Normal and Normal gives Hard.
			// The loop stops before the last entry, so Hard, or any mode not in the list, matches
			// nothing and falls through to Hard.
			DifficultyMode[] difficultiesTypes = GetDifficultiesTypes();
			for (int i=0; i<difficultiesTypes.Length-1; ++i)
			{
				if (difficultiesTypes[i] == CurrentDifficulty)
					return difficultiesTypes[i+1];
			}
				
			return DifficultyMode.Hard;
		}

	}
}
