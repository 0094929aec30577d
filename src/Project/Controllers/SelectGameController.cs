/*
 * Drives the game-selection screen. On start it fills the list and focuses one item: a game that
 * just opened, the next difficulty, the game after the one last played, the first opened game
 * under five stars, or the first game. A pending new game or difficulty is announced by a dialog
 * after a connection check, and this is retried when the app regains focus. A tap on the focused
 * view locks the list and runs StartNewGame and RunGame, which may spend a run-game product, wait
 * for the load result, and then refund it or show a missing-stars dialog.
 */
using System;
using System.Collections;
using Project.Analytics;
using Project.Dialogs;
using Project.Parental;
using Project.Services;
using Project.Shop;
using Project.Views;
using UnityEngine;

using Project;
using System.Collections.Generic;


namespace Project.Controllers {
	public class SelectGameController : MonoBehaviour {

        [SerializeField]
        private GameObject candyParticlePrefab;
        
        [SerializeField]
        private GameObject candyParticleObject;

		[SerializeField]
		private GameListView listView;

		[SerializeField]
		private DialogInfo closedGameDialog;

		[SerializeField]
		private DialogInfo newGameOpenedDialog;

		[SerializeField]
		private DialogInfo newDiffLevelOpenedDialog;

		/// <summary>
		/// It is public and hidden from the Inspector. Null means the load started by RunGame has
		/// not reported yet, and RunGame polls it every frame until it is set.
		/// </summary>
		[HideInInspector]
		public string ifSceneLoaded;

        /// <summary>
        /// The game whose opening dialog is still owed. When a new difficulty opens, it holds the
        /// first game only to mark that a dialog is owed.
        /// </summary>
        private Game _justOpenedGame = null;

		private bool _focusOnDiffLevel;


		private void Start()
		{
            StartCoroutine(UpdateListView());
		}

		private void OnEnable()
		{
			GameView.OnClick += HandleGameViewClick;
		}

		private void OnDisable()
		{
			GameView.OnClick -= HandleGameViewClick;
		}

        /// <summary>
        /// Gaining focus retries the owed dialog; it stays owed until OpenNextGameAsync shows it.
        /// </summary>
        void OnApplicationFocus (bool focusStatus)
        {
            if (focusStatus)
                OpenNextGame();
        }
        
        private IEnumerator UpdateListView()
        {
            Game[] games = App.GameManager.GetAllGames();
            yield return null;
            
            listView.ShowItems(games);
            yield return null;
            
            Game focusTo = null;
            Game previuosGame = null;
            _justOpenedGame = null;
            _focusOnDiffLevel = false;

			// Stops at the first game just opened on the current difficulty. previuosGame is then
			// the game before it, or null when it is the first game.
			foreach (Game game in games) {
				if (App.Player.Progress.GameIsJustOpened (game.id, App.CurrentDifficulty))
				{
					// если необходимо открыть новую игру
					_justOpenedGame = game;
					break;
				}

				previuosGame = game;
			}

            if (_justOpenedGame != null)
            {
                // если необходимо открыть слайдер на открывшуюся игру
                focusTo = previuosGame;
            }
			else if (App.Player.Progress.GameIsJustOpened(games[0].id, App.NextDifficultyMode()))
			{
                // если необходимо открыть слайдер на диффлвл
				focusTo = games[games.Length-1];
                _justOpenedGame = games[0];
				_focusOnDiffLevel = true;
			}

			if (Gameplay.Context != null && _justOpenedGame == null)
			{
				// если был запущен уровень и не был открыт дифф или игра предлагаем следующий уровень
				DifficultyMode lastMode = (DifficultyMode)PlayerPrefs.GetInt("last_diff_mode", 0);
				// The next game is suggested only when the difficulty matches the one saved last
				// time; the saved mode is updated either way.
				if (App.CurrentDifficulty == lastMode)
				{
					// The loop stops one short so games[i+1] exists. Example: with games A, B and
					// C, last played B focuses C; last played C matches nothing, so the focus
					// falls back to C itself.
					for (int i = 0; i < games.Length - 1; i++)
					{
						if (games[i].id == Gameplay.Context.Game.id) {
							focusTo = games[i+1];
						}
				
					}
					if (focusTo == null) 
						focusTo = Gameplay.Context.Game;
				}
				PlayerPrefs.SetInt("last_diff_mode", (int)App.CurrentDifficulty);
			}

			if(focusTo == null)
			{
				// принудительно отображаем открывшиеся игры, но не прошедшие
				foreach (Game game in games) {
					// Picks the first game opened on this difficulty that has fewer than 5 stars
					// there.
					if (App.Player.Progress.GameIsOpened (game.id, App.CurrentDifficulty)) 
					{
						LevelResult r = App.Player.Progress.GetGameResult(game.id).DifficultyLevels[App.CurrentDifficulty];
						if (r.stars < 5)
						{
							focusTo = game;
							break;
						}
					}
				}
			}

			if(focusTo == null && games.Length > 0)
				focusTo = games [0];
        
			if (_focusOnDiffLevel)
				listView.FocusDiffLevel();
			else
				listView.FocusGame(focusTo);

            OpenNextGame();
        }
        
		private void OpenNextGame()
		{
			if (_justOpenedGame != null)
			{
				// The dialog is shown only through the OpenGameAction callback handed to the
				// connection check.
				PopupController.Instance.CheckConnectionForGame (PopupController.ConnectionDialogType.GameResult, _justOpenedGame, OpenGameAction);
			}
		}
		
		private void OpenGameAction()
		{
			StartCoroutine(OpenNextGameAsync());
		}
		
        private IEnumerator OpenNextGameAsync()
		{
		    // если необходимо открыть новую игру
			if ( _justOpenedGame != null)
			{
				if (!_focusOnDiffLevel)
				{
                    // открыли игру
					GameDialogContext ctx = new GameDialogContext(_justOpenedGame);
					yield return StartCoroutine( Dialog.ShowDialog(newGameOpenedDialog, ctx) );
					if (ctx.ModalResult.Equals(ModalResultEnum.Ok))
						listView.ShowJustOpenedGames();
				}
				else {
                    // открыли дифф
					DiffDialogContext ctx = new DiffDialogContext(App.NextDifficultyMode());
					yield return StartCoroutine( Dialog.ShowDialog(newDiffLevelOpenedDialog, ctx) );
					if (ctx.ModalResult.Equals(ModalResultEnum.Ok))
						listView.ShowJustOpenedGames();
				}
                // Cleared whatever the dialog result, so the dialog is not offered again;
                // ShowJustOpenedGames runs only on Ok.
                _justOpenedGame = null;
			}
		}
		

		private void HandleGameViewClick(GameView view)
		{

            // Taps count only on the focused view and only while no game start is in progress.
            if (!listView.IsFocused(view) || listView.isLocked)
				return;

            Game game = view.Game;

            AppAnalytics.LogSelectGame(game.id);

			
			StartCoroutine(StartNewGame(game, view));
		}
			
        /// <summary>
        /// There are three paths. An opened game with a product consumed plays the candy animation
        /// and runs with the good taken. An opened game without a product flashes the HUD and runs.
        /// A closed or just-opened game logs the tap and then shows the owed dialog or runs, which
        /// for a closed game ends in the missing-stars dialog.
        /// </summary>
        private IEnumerator StartNewGame(Game game, GameView view)
		{
			bool gameIsOpened = App.Player.Progress.GameIsOpened(game.id, App.CurrentDifficulty);
            bool gameIsJustOpened = App.Player.Progress.GameIsJustOpened(game.id, App.CurrentDifficulty);

			// Locked first, so further taps are ignored while any path runs.
			listView.isLocked = true;
            // ConsumeRunGameProduct is evaluated only for opened games that are not just opened,
            // so taps on other games never take a product.
            if (gameIsOpened && !gameIsJustOpened && App.ConsumeRunGameProduct())
			{
				//particle
                GameObject particle = Instantiate(candyParticlePrefab, candyParticleObject.transform.position, candyParticleObject.transform.rotation) as GameObject;
                
                particle.transform.parent = candyParticleObject.transform.parent;
                particle.transform.localScale = candyParticleObject.transform.localScale;
                particle.GetComponent<UISprite>().depth = 8;
                
                yield return StartCoroutine(ZoomInParticle(particle.GetComponent<UISprite>()));
                
                
                // MoveTowards at 2 world units per second lands exactly on the view's position,
                // which ends the loop; the target is read again each frame.
                while (particle.transform.position != view.transform.position) {
                    particle.transform.position = Vector3.MoveTowards(particle.transform.position, view.transform.position, 2f*Time.deltaTime);
                    yield return null;
                }

                particle.GetComponent<CandyParticleController>().EmitParticles();
                
                
				PlayerPrefs.SetString("last_played_game", game.id+App.CurrentDifficulty.ToString());
                
				Dictionary<string, String> Params = new Dictionary<string, string> ();
				Params.Add ("start_game", App.CurrentDifficulty.ToString ());
				AnalyticsService.LogEvent (game.name, Params);
                yield return StartCoroutine(FadeOutParticle(particle.GetComponent<UISprite>()));
				yield return StartCoroutine (RunGame (game, true));
			}
			else
			{
				if (gameIsOpened && !gameIsJustOpened)
				{
					if (HUDFlashingContainer.Instance != null)
						HUDFlashingContainer.Instance.onGameClick.StartFlashing(0f);

					SoundManager.Instance.PlaySound ("noCandysClick");
					yield return StartCoroutine (RunGame (game, false));
				}
				else
				{
					Dictionary<string, String> Params = new Dictionary<string, string> ();
					Params.Add ("tap_to_lock_game", App.CurrentDifficulty.ToString ());
					AnalyticsService.LogEvent (game.name, Params);
                    if (gameIsJustOpened)
                        OpenNextGame();
                    else
                        yield return StartCoroutine(RunGame(game, false));
				}

				// Only this branch unlocks the list; the candy branch leaves it locked while the
				// game loads, unless the load fails.
				listView.isLocked = false;
			}
		}

        private IEnumerator ZoomInParticle(UISprite particle)
        {
            Vector3 targetScale = new Vector3(2,2,1);
            // Starting distance, used to turn the remaining distance into a fraction. Example:
            // from scale (1,1,1) it is about 1.414, and the fraction passed below falls toward 0.
            // If the scale already equals the target, the loop never runs, so there is no division
            // by zero.
            float dist = (targetScale - particle.gameObject.transform.localScale).magnitude;
            
            while(particle.gameObject.transform.localScale != targetScale)
            {
                particle.gameObject.transform.localScale = Vector3.MoveTowards(particle.gameObject.transform.localScale, targetScale, 4 * Time.deltaTime);
                float newDist = (targetScale - particle.gameObject.transform.localScale).magnitude; 
				particle.GetComponent<CandyParticleController>().SetLabelSettings(newDist/dist, 0.1f*Time.deltaTime);

                yield return null;
            }
        }
        
        private IEnumerator FadeOutParticle(UISprite particle)
        {
            while(particle.alpha > 0)
            {
                particle.alpha = Mathf.MoveTowards(particle.alpha, 0, 3*Time.deltaTime);
                yield return null;
            }
        }

		private IEnumerator RunGame(Game game, bool isGoodAlreadyConsumed)
		{
			// Read before loading, so the check below uses the opened state from before the load.
			bool gameIsOpened = App.Player.Progress.GameIsOpened(game.id, App.CurrentDifficulty);

			ifSceneLoaded = null;
			// App.LoadGame is expected to set ifSceneLoaded through this controller; "false" means
			// loading failed: the list takes taps again and a candy already taken is given back.
			App.LoadGame (game, this);

			while (ifSceneLoaded == null)
				yield return null;

			if (ifSceneLoaded.Equals("false"))
			{
				listView.isLocked = false;
				Good good = AppSettings.current.goodRequiredForPlayGame;
				// Gives one unit back only when this run took one and the good is not unlimited.
				if (isGoodAlreadyConsumed && good != null && !StoreService.IsUnlimited(good.itemId))
					StoreService.GiveItem(good.itemId, 1);
				yield break;
			}


			if (!gameIsOpened)
			{
				SoundManager.Instance.PlaySound ("closedGame");
				AppAnalytics.LogNoStars();

				// Example: 30 required stars, a star balance of 5 and 20 progress stars leave 5
				// missing.
				int missStars = App.GameManager.GetRequiredStars (game, App.CurrentDifficulty) - (StoreService.GetBalance ("star") + App.Player.Progress.Stars);
				// Started without waiting, so RunGame ends at once and the caller unlocks the list
				// while the dialog is open.
				StartCoroutine(showNotAvailableGameDialog (missStars));
				
				yield break;
			}

			SoundManager.Instance.PlaySound ("startGame");
			App.RunGame(game, isGoodAlreadyConsumed, true);
		}

		private IEnumerator showNotAvailableGameDialog(int starsMissCount) {

			// The word form follows the last digit, except that 11 to 19 use the general form.
			// Examples: 1 and 21 use STARS1, 3 uses STARS234, and 12 and 25 use STARS.
			int lastNumber = starsMissCount % 10;
			string additionalText;
			if (starsMissCount > 10 && starsMissCount < 20)
				additionalText = LocalizationController.GetText("STARS");
			else {
				switch (lastNumber) {
				case 1:
					additionalText = LocalizationController.GetText("STARS1");
					break;

				case 2:
				case 3:
				case 4:
					additionalText = LocalizationController.GetText("STARS234");
					break;

				default:
					additionalText = LocalizationController.GetText("STARS");
					break;
				}
			}

			Dictionary<string, string> replace = new Dictionary<string, string> ();
			replace.Add ("{stars_count}", starsMissCount + " " + additionalText );

            yield return StartCoroutine(Dialog.ShowDialog(closedGameDialog, null, null, replace));

			// After the dialog closes, goes to the in-app shop navigation when the shop is
			// available.
			if (GameShop.IsAvailable())
				App.Navigate (AppSettings.current.mainInAppNavigation);


		}
	}
}
