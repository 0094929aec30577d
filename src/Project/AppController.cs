using System.Collections;
using UnityEngine;
using Project.Analytics;
using Project.Bonuses;
using Project.Controllers;
using Project.Events;
using Project.Managers;
using Project.Parental;
using Project.Services;

namespace Project
{
	/// <summary>
	/// The app's main controller: builds the managers, keeps the progress in PlayerPrefs,
	/// navigates between scenes and starts the games.
	/// </summary>
	public class AppController : MonoBehaviour, IAppController, IEventListener<PlayerEvent>
	{
		private const string RunCountKey = "AppController_runCount";
		private const string ProgressKey = "AppController_progress";
		private const string GamesKey = "AppController_games";
		private const string DailyBonusKey = "AppController_dailyBonus";
		private const string BonusStatesKey = "AppController_bonusStates";
		private const int HistorySize = 10;

		private readonly IDataStorage _storage = new PlayerPrefsStorage();
		private AppInput _input;
		private AchievementManager _achievementManager;
		private GameManager _gameManager;
		private Player _player;
		private BonusStateManager _bonusStateManager;
		private NavigationHistory _history;
		private NavigationInfo _current;
		private DifficultyMode _difficulty;
		private bool _isFirstRun;

		public bool IsFirstRun { get { return _isFirstRun; } }
		public IAppInput Input { get { return _input; } }
		public IAchievementManager AchievementManager { get { return _achievementManager; } }
		public IGameManager GameManager { get { return _gameManager; } }
		public IPlayer Player { get { return _player; } }
		public IBonusStateManager BonusStateManager { get { return _bonusStateManager; } }
		public DifficultyMode CurrentDifficulty { get { return _difficulty; } }

		/// <summary>
		/// Builds the managers, loads what the last run saved and counts this run.
		/// </summary>
		public void Init(NavigationInfo startNavigation)
		{
			_input = new AppInput();
			_achievementManager = new AchievementManager();
			_achievementManager.Init();
			_gameManager = new GameManager(Resources.LoadAll<Game>("Games/"));
			_player = new Player();
			_bonusStateManager = new BonusStateManager();
			_history = new NavigationHistory(HistorySize, startNavigation);
			App.Controller = this;

			Load();
			_difficulty = _player.Progress.GetMaxOpenedDifficultyLevel();

			int runCount = PlayerPrefs.GetInt(RunCountKey, 0) + 1;
			PlayerPrefs.SetInt(RunCountKey, runCount);
			_isFirstRun = runCount == 1;
			Save();
			AppAnalytics.LogAppRun(_isFirstRun, runCount);

			Notification<PlayerEvent>.AddListener(this);
		}

		private void OnDestroy()
		{
			Notification<PlayerEvent>.RemoveListener(this);
			if (App.Controller == (IAppController)this)
				App.Controller = null;
		}

		void IEventListener<PlayerEvent>.HandleEvent(PlayerEvent e)
		{
			if (e.Special == PlayerEvent.PROGRESS_UPDATED)
				Save();
		}

		private void OnApplicationPause(bool paused)
		{
			if (paused)
				Save();
		}

		private void OnApplicationQuit()
		{
			Save();
		}

		private void Load()
		{
			_storage.LoadObjectData(ProgressKey, _player.Progress);
			_storage.LoadObjectData(GamesKey, _gameManager);
			_storage.LoadObjectData(DailyBonusKey, DailyBonus.Current);
			_storage.LoadObjectData(BonusStatesKey, _bonusStateManager);
		}

		public void Save()
		{
			_storage.SaveObjectData(ProgressKey, _player.Progress);
			_storage.SaveObjectData(GamesKey, _gameManager);
			_storage.SaveObjectData(DailyBonusKey, DailyBonus.Current);
			_storage.SaveObjectData(BonusStatesKey, _bonusStateManager);
			PlayerPrefs.Save();
		}

		public void Navigate(NavigationInfo info)
		{
			if (info == null || !info.active)
				return;

			if (info.parentalPermissionRequired)
			{
				ParentalGate.ShowGate(allowed => { if (allowed) GoTo(info, true); });
				return;
			}
			GoTo(info, true);
		}

		public void NavigateBack()
		{
			if (_current != null && _current.quitIfNavigateBack)
			{
				Application.Quit();
				return;
			}
			GoTo(_history.Pop(), false);
		}

		public void NavigationHistoryClear()
		{
			_history.Clear();
		}

		private void GoTo(NavigationInfo info, bool remember)
		{
			if (info == null)
				return;
			if (remember && _current != null && _current.backNavigationAllowed)
				_history.Push(_current);
			_current = info;
			SceneLoader.LoadScene(info.sceneName, info.loaderSceneName, null);
		}

		public void ChangeDifficulty(DifficultyMode mode)
		{
			_difficulty = mode;
		}

		public bool ConsumeRunGameProduct()
		{
			Good good = AppSettings.current.goodRequiredForPlayGame;
			if (good == null || StoreService.IsUnlimited(good.itemId))
				return true;
			if (!StoreService.HasItem(good.itemId))
				return false;
			StoreService.TakeItem(good.itemId, 1);
			return true;
		}

		public void LoadGame(Game game, SelectGameController selectGameController)
		{
			StartCoroutine(WaitForScene(game, selectGameController));
		}

		private IEnumerator WaitForScene(Game game, SelectGameController selectGameController)
		{
			ILoadRequest request = SceneLoader.DownloadScene(game.sceneName);
			while (request != null && !request.IsDone)
				yield return null;
			selectGameController.ifSceneLoaded = SceneLoader.SceneIsReady(game.sceneName) ? "true" : "false";
		}

		public void RunGame(Game game, bool isGoodAlreadyConsumed, bool goToShop)
		{
			if (!isGoodAlreadyConsumed && !ConsumeRunGameProduct())
			{
				if (goToShop)
					Navigate(AppSettings.current.mainInAppNavigation);
				return;
			}
			Gameplay.Init(new GameplayContext(game, CurrentDifficulty));
			// A game's scene is no navigation entry: the next navigation remembers none.
			_current = null;
			SceneLoader.LoadScene(game.sceneName);
		}
	}
}
