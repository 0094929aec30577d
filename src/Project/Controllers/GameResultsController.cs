/*
 * Builds the post-game results screen. Start hides the label, the awards area, the results panel
 * and the next-game button, then runs a coroutine. The coroutine waits a frame, then logs
 * win/lose, score and star analytics, commits the results and publishes the score. It detects a
 * rank change by comparing the rank read before and after the commit. Any recorded events are
 * shown as dialogs one after another through ShowNewAwards. After that, the next-game button is
 * set, one button starts flashing and the results appear.
 */
namespace Project.Controllers
{
    using System.Collections;
    using System.Collections.Generic;
	using UnityEngine;

    using Project.Dialogs;
    using Project.Bonuses;
    using Project.Bonuses.Behaviours;
    using Project.Analytics;

    public class GameResultsController : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this to the most recently awoken instance.
        /// </summary>
        public static GameResultsController Instance;

        [SerializeField]
        private GameObject gameoverLabel;

        [SerializeField]
        private GameObject newAwardsContainer;

        [SerializeField]
        private GameObject resultsPanel;

        [Header("Popups")]
        [SerializeField]
        private string[] gamesToShowPopup;

        [Header("Buttons")]
		[SerializeField]
		private GameObject runLastOpenedGameButton;
		
        [SerializeField]
        private GameObject restartGameButton;

        [SerializeField, Header("Dialogs")]
        private DialogInfo newAchivementDialog;

        [SerializeField]
		private DialogInfo newGameOpenedDialog;
		
        [SerializeField]
		private DialogInfo newDiffLevelOpenedDialog;
		
        [SerializeField]
        private DialogInfo newRankDialog;

        [SerializeField]
        private DialogInfo beatFriendDialog;

        [SerializeField]
        private DialogInfo newBonusDialog;
	
		/// <summary>
		/// Copies the justOpened flag of the level result checked near the end of Process.
		/// </summary>
		public bool JustOpened;
		
		private Game lastOpenedGame;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            Debug.LogWarning("GameResultsController!!!!");
            Debug.LogWarning(gameObject.name);
            UIHelper.Activate(gameoverLabel, false);
            UIHelper.Activate(newAwardsContainer, false);
            UIHelper.Activate(resultsPanel, false);
			UIHelper.Activate(runLastOpenedGameButton, false);
            StartCoroutine(Process());
        }
		
        IEnumerator Process() {
			//wait one frame for counting the results
			yield return null;
			
            // Read before FixResults so it can be compared with the rank after the results are
            // committed.
            int currentRank = App.Player.GetRank();
			
            var context = Gameplay.Context;
			var games = App.GameManager.GetAllGames();
            Game nextGame = null;
            // The loop stops one short of the end, so the last game in the list never gets a next
            // game. In that case the first game at the next difficulty is checked below.
            for (int i = 0; i < games.Length - 1; i++)
            {
                if (games[i].id == context.Game.id)
                {
                    nextGame = games[i + 1];
                    break;
                }
            }

            Debug.Log(App.Player.Progress.Stars + " ДЖУМБА" + context.Game.id);
            if (App.Player.Progress.Stars == 10 && context.Game.id == "River")
            {
                BonusChecker.Instance.IOSNotificationCheck();
            }
            
            // analytics
            if(context.GetReachedStars() >= 5) {
                var winParams = new Dictionary<string, string>();
                winParams.Add("finish_game_win", App.CurrentDifficulty.ToString());
                AnalyticsService.LogEvent(context.Game.name, winParams);
            }
            else {
                var loseParams = new Dictionary<string, string>();
                loseParams.Add("finish_game_lose", App.CurrentDifficulty.ToString());
                AnalyticsService.LogEvent(context.Game.name, loseParams);   
            }
            // earn_score
			var scoreParams = new Hashtable();
			var diffParams = new Hashtable();
			diffParams[App.CurrentDifficulty.ToString()] = context.Score;
			scoreParams["earn_score"] = diffParams;
			AnalyticsService.LogEvent(context.Game.name, scoreParams);
			// earn_stars
			var starsParams = new Hashtable();
			var diffStarsParams = new Hashtable();
			diffParams[App.CurrentDifficulty.ToString()] = context.GetReachedStars();
			starsParams["earn_stars"] = diffParams;
			AnalyticsService.LogEvent(context.Game.name, starsParams);

            // The results are committed before the rank is read again, so the comparison below
            // sees any rank gained in this game.
            context.FixResults();
            SocialManager.PublishScore(context.Game.leaderBoardName, context.Score);
            HappenedEvents.Global.NewRankReached = (currentRank != App.Player.GetRank());
            // send analytics information about new rank
            if(HappenedEvents.Global.NewRankReached){
                var rankParams = new Hashtable();
                // Played time is divided by 60 and truncated, so 605 becomes 10.
                rankParams.Add(App.Player.GetRankSystemName(), (int)(App.Player.Progress.PlayedTime / 60));
                AnalyticsService.LogEvent("get_level", rankParams);
            }
            if (!HappenedEvents.Global.IsEmpty()) {
                // Waits for every award dialog to close before the buttons and the results panel
                // are shown.
                yield return StartCoroutine(ShowNewAwards(HappenedEvents.Global));
            }
			if (nextGame != null) {
                var data = App.Player.Progress.GetGameLevelResult(nextGame.id, App.CurrentDifficulty);
                UIHelper.Activate(runLastOpenedGameButton, data.opened);
                JustOpened = data.justOpened;
            } else {
                // With no next game, the button appears only if the first game at the next
                // difficulty was just opened. A null result leaves the button hidden, as Start set
                // it.
                var data = App.Player.Progress.GetGameLevelResult(games[0].id, App.NextDifficultyMode());
				if (data != null) {
					UIHelper.Activate(runLastOpenedGameButton, data.justOpened);
					JustOpened = data.justOpened;
				}
            }
            
            // Only one button flashes: the next-game button when it is visible, otherwise the
            // restart button.
            if( runLastOpenedGameButton.activeSelf )
            {
                var flashing1 = runLastOpenedGameButton.GetComponent<FlashingController>();
                if( flashing1 != null ) {
                    flashing1.StartFlashing(1f);
                }
            } else {
                var flashing1 = restartGameButton.GetComponent<FlashingController>();
                if( flashing1 != null ) {
                    flashing1.StartFlashing(1f);
                }
            }
            
        UIHelper.Activate(gameoverLabel, true);
			
        UIHelper.Activate(resultsPanel, true);
        yield return null;
		
        }

        private IEnumerator ShowNewAwards(HappenedEvents data)
        {
            UIHelper.Activate(newAwardsContainer, true);
            yield return null;

            // Dialogs run in the order rank, achievements, bonuses, and each waits for the
            // previous one to close.
            if (newRankDialog != null && data.NewRankReached)
            {
                yield return StartCoroutine(Dialog.ShowDialog(newRankDialog));
            }
            yield return null;

            if (data.CompletedAchievements.Count > 0)
            {
                foreach (var achivement in data.CompletedAchievements)
                {
                    var dialogContext = new AchievementDialogContext(achivement);
                    yield return StartCoroutine(Dialog.ShowDialog(newAchivementDialog, dialogContext));
                }
                // The list is cleared after the loop, because changing a list during foreach
                // throws. Clearing it keeps these awards from being shown again.
                data.CompletedAchievements.Clear();
            }

            if ( data.TakenBonuses.Count > 0 ) {
                foreach ( var bonus in data.TakenBonuses ) {
                    var dialogContext = new BonusDialogContext(bonus);
                    yield return StartCoroutine(Dialog.ShowDialog(newBonusDialog, dialogContext));
                }
                data.TakenBonuses.Clear();
            }
            UIHelper.Activate(newAwardsContainer, false);
            yield return null;
        }
    }
}
