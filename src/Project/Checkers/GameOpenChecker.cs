/*
 * Unlocks game difficulty levels through earned stars or purchases. Check runs on Start, when
 * player progress is updated or synchronized, and when the balance of one of the three configured
 * goods changes. Listeners are registered only while the component is enabled.
 */
using UnityEngine;
using Project.Services;
using Project.Events;

namespace Project.Checkers
{
	public class GameOpenChecker : MonoBehaviour, IEventListener<GoodEvent>, IEventListener<PlayerEvent>
	{
		[SerializeField]
		[Header("Required goods")]
		public Good unlimitedGood;
		[SerializeField]
		public Good allLevelsGood;
		[SerializeField]
		public Good starsGood;

		#region eventHandlers
		void IEventListener<PlayerEvent>.HandleEvent (PlayerEvent e)
		{
			if (e.Special == PlayerEvent.PROGRESS_UPDATED || e.Special == PlayerEvent.PROGRESS_SYNCHRONIZED)
			{
				Check();
			}
		}

		void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
		{
			if (e.Special == GoodEvent.BALANCE_CHANGED)
			{
				// Balance changes for unrelated goods are ignored, and an empty good slot never
				// matches.
				if ( (starsGood!=null && starsGood.itemId==e.ItemId)
				  || (allLevelsGood!=null && allLevelsGood.itemId==e.ItemId)
				  || (unlimitedGood!=null && unlimitedGood.itemId==e.ItemId) )
				{
					Check();
				}
			}
		} 
		#endregion
	
		void Start()
		{
			Check();
		}

		void OnEnable()
		{
            Notification<PlayerEvent>.AddListener(this);
            Notification<GoodEvent>.AddListener(this);
        }
	
		void OnDisable()
		{
            Notification<PlayerEvent>.RemoveListener(this);
            Notification<GoodEvent>.RemoveListener(this);
        }

		public void Check()
		{
			bool allOpened = false;
			if (unlimitedGood!=null)
			{
				allOpened = StoreService.HasItem(unlimitedGood.itemId);
			}

			if (!allOpened && allLevelsGood!=null)
			{
				allOpened = StoreService.HasItem(allLevelsGood.itemId);
			}


			// The available stars are the earned stars plus the starsGood balance; for example, 7
			// earned and 3 bought give 10.
			int stars = App.Player.Progress.Stars;
			if (starsGood!=null)
			{
				stars += StoreService.GetBalance(starsGood.itemId);
			}

			foreach (var game in App.GameManager.GetAllGames())
			{
				foreach (var diff in App.GetDifficultiesTypes())
				{
					CheckGame(game,diff,allOpened,stars);
				}
			}
		}

		private void CheckGame(Game game, DifficultyMode mode, bool allOpened, int stars)
		{
			GameResult res = App.Player.Progress.GetGameResult(game.id);
			if (res.DifficultyLevels[mode].opened)
				return;
			// Free levels (zero required stars), or owning the unlimited or all-levels good, set
			// the opened flag directly on the result, without an event or a just-opened mark.
			bool state = App.GameManager.GetRequiredStars(game, mode)==0 || allOpened;
			if (state)
			{
				res.DifficultyLevels[mode].opened=state;
				return;
			}

			// Otherwise a level opens when its required stars are at most the total. With 10
			// stars, a level needing 10 opens and one needing 11 stays locked. This path updates
			// progress, marks the level as just opened, sends BECAME_AVAILABLE and records
			// LastOpenedGame.
			state = App.GameManager.GetRequiredStars(game, mode)<=stars;
			if (state)
			{
				App.Player.Progress.UpdateGameOpenedState(game.id, mode, state);
				App.Player.Progress.UpdateGameJustOpenedState(game.id, mode, state);
				Notification<GameEvent>.Notify(new GameEvent(game, GameEvent.BECAME_AVAILABLE));
                HappenedEvents.Global.LastOpenedGame = game;
			}
		}
	}
}
