/*
 * Keeps the ordered game list and syncs that order as a list of game ids. SetSyncData shuffles
 * when no ids are stored and otherwise rebuilds the order. The constructor and both sync paths
 * rerun initRecs to recompute the largest required star count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Project.Managers
{
	public class GameManager : ISyncData, IGameManager
	{
		public GameManager(Game[] gameList)
		{
			// ToArray copies the passed array, so later shuffling or reordering leaves the
			// caller's array unchanged.
			_games = gameList.ToArray();
			initRecs();
		}

		void ISyncData.SetSyncData(IObjectSerializer serializer, string data)
		{
			List<string> gameIdList = new List<string>();
			serializer.PopulateObject(gameIdList, data);

			if (gameIdList.Count == 0)
			{
				_games.Shuffle();
			}
			else
			{
				// Games missing from the stored ids go first, then the stored ones in stored
				// order, and ids matching no game are dropped. Example: games A, B, C with ids [C,
				// A] give B, C, A.
				List<Game> orderedList = new List<Game>();

				foreach (Game game in _games)
				{
					if (!gameIdList.Contains(game.id))
						orderedList.Add(game);
				}

				foreach (string gameId in gameIdList)
				{
					Game game = internalGetGameById(gameId);

					if (game != null)
						orderedList.Add(game);
				}

				_games = orderedList.ToArray();
			}

			initRecs();
		}

		string ISyncData.GetSyncData(IObjectSerializer serializer)
		{
			List<string> gameIdList = new List<string>();

			foreach (Game game in _games)
				gameIdList.Add(game.id);

			return serializer.SerializeObject(gameIdList);
		}

		private Game internalGetGameById(string id)
		{
			return _games.FirstOrDefault(g => g.id == id);
		}

		public Game GetGame(string id)
		{
			return internalGetGameById(id);
		}

		public Game[] GetAllGames()
		{
			return _games;
		}

		public int GetMaxRequaredStarsCount()
		{
			return _totalStarsRequired;
		}

		public int GetTotalStarsCount()
		{
		    // Counts five stars per game, so four games give 20.
		    return _games.Length * 5;
		}

        public int GetRequiredStars(Game game, DifficultyMode mode)
        {
            return game.difficulty.GetParameters(mode).requiredStarCount;
        }

		private void initRecs()
		{
			_totalStarsRequired = 0;
			_recs.Clear();

			for (int i = 0; i < _games.Length; ++i)
			{
				Game g = _games[i];
                // Each pass keeps the larger value, so it ends as the largest required count
                // across every game's parameter sets.
                foreach (var diffParameters in g.difficulty.GetParametersList())
                {
                    _totalStarsRequired = System.Math.Max(_totalStarsRequired, diffParameters.requiredStarCount);
                }
			}
		}

		private Game[] _games;
		private Dictionary<Game, GameRec> _recs = new Dictionary<Game, GameRec>();
		private int _totalStarsRequired;

		private struct GameRec
		{
			public int requiredStarCount;
		}
	}
}
