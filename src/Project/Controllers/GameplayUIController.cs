/*
 * Runs the gameplay HUD and the end-of-game flow. Awake reads optional UI settings from the object
 * tagged as game controller, and Start uses them to show or hide the help and pause buttons, the
 * timer and the score. While enabled it is registered with Gameplay and listens for game events. A
 * pause event opens the pause dialog, and each update shows the playing UI only while the clock
 * runs. A time-out pauses the game, shows the time-out screens when fewer than five stars were
 * reached, then finishes the game, and navigation to the game-over screen follows after a delay.
 */
namespace Project.Controllers
{
    using System.Collections;

    using UnityEngine;
    using UnityEngine.UI;
    using Project.Dialogs;
    using Project.Events;

	public class GameplayUIController : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        [SerializeField, Header("Dialogs")]
        private DialogInfo pauseDialog;

        [Header("UI")]
        [SerializeField]
        private GameObject playingUI;

        [SerializeField]
        private GameObject timeOutUI;

        [SerializeField]
        private GameObject timeIsOverUI;

        [SerializeField]

        private GameObject resumingUI;

        [SerializeField]

        private GameObject useBonusUI;

        [Header("Buttons")]
        [SerializeField]
        private GameObject buttonPause;

        [SerializeField]
        private GameObject buttonShowHelp;

        [Header("HUD")]
        [SerializeField]
        private GameObject timerHUD;

        [SerializeField]
        private GameObject scoreHUD;

        [SerializeField]
        private NavigationInfo gameOverNavigation;
		
        private int timeOverCount;

		/// <summary>
		/// Null when there is no tagged object or it has no GameUISettings; then UpdateUIBySettings
		/// leaves the buttons and HUD as they are.
		/// </summary>
		private GameUISettings _settings;

        [SerializeField, Header("GameOver Settings")]
        private float delayBeforeShowGameOver = 1f;

        void IEventListener<GameEvent>.HandleEvent(GameEvent e) {
            // The IsOver check keeps a pause raised during a time-out from opening the pause
            // dialog over the time-out screens.
            if (e.Special == GameEvent.PAUSED && !Gameplay.Context.Time.IsOver) {
                ShowPauseDialog();
            }
        }

        void IGameplayElement.GameStart(IGameplayContext context) {
            timeOverCount = 0;
        }

        void IGameplayElement.GameUpdate(IGameplayContext context) {
            // Hidden whenever the clock is stopped, including before it first starts.
            UIHelper.Activate(playingUI, !context.Time.Stopped);
            if (context.Time.IsOver) {
                StartCoroutine(DoTimeIsOver(context));
            }
        }

        void IGameplayElement.GameFinish(IGameplayContext context) {
            if (delayBeforeShowGameOver > 0f) {
                // Invoke finds ShowGameOver by its name, so renaming it breaks the delayed
                // navigation.
                Invoke("ShowGameOver", delayBeforeShowGameOver);
            }
            else {
                ShowGameOver();
            }
        }

        private void ShowGameOver() {
            App.Navigate(gameOverNavigation);
        }

        void Awake()
        {
            GameObject go = GameObject.FindGameObjectWithTag(Tags.gameController);
            if (go != null) {
                _settings = go.GetComponent<GameUISettings>();
            }
        }

        void Start ()
		{
            UIHelper.Activate(playingUI, false);
            UIHelper.Activate(timeOutUI, false);
            UIHelper.Activate(timeIsOverUI, false);
            UIHelper.Activate(resumingUI, false);
            UIHelper.Activate(useBonusUI, false);
			
			UpdateUIBySettings();
            SoundManager.Instance.PlaySound("tutorial", true);
		}
		
		void UpdateUIBySettings()
		{
			if( _settings == null ) { return; }
			UIHelper.Activate(buttonShowHelp, _settings.showHelpButton);
			UIHelper.Activate(buttonPause, _settings.showPauseButton);
			UIHelper.Activate(timerHUD, _settings.showTimer);
			UIHelper.Activate(scoreHUD, _settings.showScore);
		}
		
        void OnEnable(){
            Gameplay.AddElement(this);
            Notification<GameEvent>.AddListener(this);
        }
		
        void OnDisable(){
            Gameplay.RemoveElement(this);
            Notification<GameEvent>.RemoveListener(this);
        }

	   void OnApplicationFocus( bool focused ) {
		 	// Pauses on any loss of focus, with no check that play is running.
		 	if ( !focused ) {
		 		Gameplay.Pause();
		 	}
	   }
		
        void ShowPauseDialog() {
            StartCoroutine(Dialog.ShowDialog(pauseDialog));
        }

		
        IEnumerator DoShowHelp()
		{
            yield break;
		}

        IEnumerator DoTimeIsOver(IGameplayContext context)
		{
            Debug.Log("Game Timeover");
            Gameplay.Pause();
            // With five or more stars the screens are skipped and the game finishes at once.
            if ( context.GetReachedStars() < 5 ) {
                UIHelper.Activate(timeOutUI, true);
                timeOverCount++;
                if (timeIsOverUI != null) {
                    Control.ShowControl(timeIsOverUI);
                    while (timeIsOverUI.activeSelf) {
                        yield return null;
                    }
                }
			}
            Gameplay.Finish();
		}

        IEnumerator DoResuming()
        {
            yield break;
        }
	}
}
