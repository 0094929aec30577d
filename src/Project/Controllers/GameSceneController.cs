/*
 * Drives the in-game screens for a timed game. While enabled it is registered with Gameplay and
 * gets start, update and finish calls. Each update starts the clock once the score is positive.
 * When time runs out, a coroutine pauses the game and shows the time-over screen, and on the first
 * time-out only it also shows a bonus screen that may let play resume. Finishing shows a game-over
 * loader after a delay, and the pause and help buttons and losing app focus all pause the game.
 */
namespace Project.Controllers
{
    using System.Collections;
    using UnityEngine;

	public class GameSceneController : MonoBehaviour, IGameplayElement
	{
        [Header("UI")]
        [SerializeField]
        private GameObject playingUI;

        [SerializeField]
        private GameObject pauseUI;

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

        [SerializeField]
        private GameObject gameOverLoader;

        [SerializeField, Header("GameOver Settings")]
        private float delayBeforeShowGameOver = 1f;
		
		/// <summary>
		/// Counts time-outs in this game and is reset in GameStart; only the first time-out offers
		/// the bonus screen.
		/// </summary>
		private int timeOverCount; 

        void IGameplayElement.GameStart(IGameplayContext context) {
            timeOverCount = 0;
        }

        void IGameplayElement.GameUpdate(IGameplayContext context) {
            // The clock stays stopped until the first point is scored, then it starts and keeps
            // running.
            if (context.Time.Stopped && context.Score > 0) {
                context.Time.Start();
            }
            if (context.Time.IsOver) {
                StartCoroutine(DoTimeIsOver(context));
            }
        }

        void IGameplayElement.GameFinish(IGameplayContext context) {
            if (delayBeforeShowGameOver > 0f) {
                // Invoke finds the method by its name, so renaming ShowGameOver would silently
                // break the delayed call.
                Invoke("ShowGameOver", delayBeforeShowGameOver);
            }
            else {
                ShowGameOver();
            }
        }

        private void ShowGameOver() {
            if (gameOverLoader != null) {
                Instantiate(gameOverLoader);
            }
        }

        void Start ()
		{
            UIHelper.Activate(playingUI, true);
            UIHelper.Activate(pauseUI, false);
            UIHelper.Activate(timeIsOverUI, false);
            UIHelper.Activate(resumingUI, false);
            UIHelper.Activate(useBonusUI, false);
		}
		
        void OnEnable(){
            Gameplay.AddElement(this);
            UIHelper.AttachOnClick(buttonPause, HandleButtonPauseClick);
            UIHelper.AttachOnClick(buttonShowHelp, HandleButtonShowHelpClick);
        }
		
        void OnDisable(){
            Gameplay.RemoveElement(this);
            UIHelper.DetachOnClick(buttonPause, HandleButtonPauseClick);
            UIHelper.DetachOnClick(buttonShowHelp, HandleButtonShowHelpClick);
        }
		
        void HandleButtonPauseClick(GameObject go)
		{	
            Gameplay.Pause();
            Control.ShowControl(pauseUI);
		}
		
        void HandleButtonShowHelpClick(GameObject go)
		{	
            Gameplay.Pause();
            StartCoroutine(DoShowHelp());
		}
		
        void OnApplicationFocus(bool focused) {
         	// Losing focus mid-game does the same as pressing pause, so the pause screen is up on
         	// return.
         	if(!focused && Gameplay.IsPlaying) {
				HandleButtonPauseClick(gameObject);
			}
		}
		
        IEnumerator DoShowHelp()
		{
            yield break;
		}

        IEnumerator DoTimeIsOver(IGameplayContext context)
		{
            Debug.Log("Game Timeover");
            Gameplay.Pause();
            timeOverCount++;
            if (timeIsOverUI != null) {
                Control.ShowControl(timeIsOverUI);
                // Polls every frame and continues only once this screen has been deactivated.
                while (timeIsOverUI.activeSelf) {
                    yield return null;
                }
            }
			// A second time-out skips the bonus offer and finishes the game.
			if(timeOverCount <= 1)
			{
	            if (useBonusUI != null) {
	                useBonusUI.SetActive(true);
	                while (useBonusUI.activeSelf) {
	                    yield return null;
	                }
	            }
	            // Play resumes only if the timer is no longer over when the bonus screen closes;
	            // otherwise the game finishes.
	            if (!context.Time.IsOver) {
	                if (resumingUI != null) {
	                    resumingUI.SetActive(true);
	                    while (resumingUI.activeSelf) {
	                        yield return null;
	                    }
	                }
	                Debug.Log("Game: continue");
	                context.Time.Start();
	                Gameplay.Resume();
	                yield break;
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
