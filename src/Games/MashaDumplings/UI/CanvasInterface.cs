using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.Core;
using Project;
using Project.Events;
using System;
using UnityEngine;
using Games.MashaDumplings.Managers;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.UI
{
	/**
	 * Class <c>CanvasInterface</c> is used to activate and manage the game interface panels.
	 */
	public class CanvasInterface : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
	{
		/// <summary>
		/// Every panel field must be assigned; OnEnable and OnDisable use them without null checks.
		/// </summary>
		[SerializeField]
		private PanelStartGameTimer panelStartGameTimer;

		[SerializeField]
		private PanelTimer panelTimer;

		[SerializeField]
		private PanelPause panelPause;

		[SerializeField]
		private PanelInterface panelInterface;

		[SerializeField]
		private PanelPoints panelPoints;


		private GameManager gameManager;
		private bool isPrevTimerColorRed;
		private BRITETIX_Timer changeColorDelay;

		private GameObject hashGameObject;

		// [MonoBehaviour] Function specific to Unity Engine. Called when the script is enabled.
		private void OnEnable() {
			// Registering here and removing in OnDisable keeps the element and listener in step
			// with the object's active state.
			Gameplay.AddElement(this);
			Notification<GameEvent>.AddListener(this);

			panelPause.OnRestartClickEvent += ListenerRestartClickEvent;
			panelPause.OnResumeClickEvent += ListenerResumeClickEvent;
			panelInterface.OnPauseButtonClickEvent += ListenerPauseButtonClickEvent;
			panelInterface.OnTutorialButtonClickEvent += ListenerTutorialButtonClickEvent;

			// The token is found or created on this object and passed to every panel when
			// initializing and destroying them.
			GameEngineToken existingToken = GetComponent<GameEngineToken>();
			GameEngineToken token = existingToken != null ? existingToken : GetGameObject().AddComponent<GameEngineToken>();

			panelStartGameTimer.Initialize(token);
			panelTimer.Initialize(token);
			panelPause.Initialize(token);
			panelInterface.Initialize(token);
			panelPoints.Initialize(token);
		}

		// [MonoBehaviour] Function specific to Unity Engine. Called when the script is disabled.
		private void OnDisable() {
			Gameplay.RemoveElement(this);
			Notification<GameEvent>.RemoveListener(this);

			panelPause.OnRestartClickEvent -= ListenerRestartClickEvent;
			panelPause.OnResumeClickEvent -= ListenerResumeClickEvent;
			panelInterface.OnPauseButtonClickEvent -= ListenerPauseButtonClickEvent;
			panelInterface.OnTutorialButtonClickEvent -= ListenerTutorialButtonClickEvent;

			// The panels are torn down on disable so they can be initialized again the next time
			// the object is enabled.
			GameEngineToken existingToken = GetComponent<GameEngineToken>();
			GameEngineToken token = existingToken != null ? existingToken : GetGameObject().AddComponent<GameEngineToken>();

			panelStartGameTimer.Destroy(token);
			panelTimer.Destroy(token);
			panelPause.Destroy(token);
			panelInterface.Destroy(token);
			panelPoints.Destroy(token);
		}

		// [MonoBehaviour] Function specific to Unity Engine. Called when the object is awake.
		private void Awake() {
			// Created in Awake, before the first Update calls IfReady on it.
			changeColorDelay = new BRITETIX_Timer();
		}

		// [MonoBehaviour] Function specific to Unity Engine. Called every frame if the MonoBehaviour is enabled.
		void Update() {
			UpdateGameTimer();
			UpdateStartGameTimer();

			// Reaching exactly zero finishes the game; Finish is called every frame while the
			// value stays zero.
			if (Gameplay.Context.Time.TimerValue == 0f) {
				Gameplay.Finish();
			}
		}

		// Function <c>UpdateGameTimer</c> triggers on update game timer.
		private void UpdateGameTimer() {
			float currTimer = Gameplay.Context.Time.TimerValue;

			// This is 100, a scale factor for two decimal places.
			int decimalPlaces = (int)Math.Pow(10, 2);
			// Truncates toward zero rather than rounding, e.g. 4.379 becomes 4.37, so the display
			// never shows more time than remains.
			currTimer = (float)(Math.Floor(currTimer * decimalPlaces) / decimalPlaces);

			if (panelTimer != null) {
				panelTimer.UpdateTimer(currTimer.ToString());
			}


			// Colour changes wait on this delay, which sets both the flash rate and how long the
			// green bonus colour stays.
			if (changeColorDelay.IfReady()) {
				// Under five seconds the text alternates between red and white once per second.
				if (currTimer < 5) {
					if (!isPrevTimerColorRed) {
						if (panelTimer != null) {
							panelTimer.ChangeTimerColor(Color.red);
						}
						// Red stays on for one second before the next switch.
						changeColorDelay.Wait(1f);
					} else {
						if (panelTimer != null) {
							panelTimer.ChangeTimerColor(Color.white);
						}
						changeColorDelay.Wait(1f);
					}
					isPrevTimerColorRed = !isPrevTimerColorRed;
				} else {
					if (panelTimer != null) {
						panelTimer.ChangeTimerColor(Color.white);
					}
					isPrevTimerColorRed = false;
				}
			}
		}

		// Function <c>UpdateStartGameTimer</c> triggers on update start game timer.
		private void UpdateStartGameTimer() {
			if (Gameplay.Finished)
				return;
			if (gameManager == null)
				gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameManager>();
			if (gameManager != null) {
				// One is added to the remaining seconds, so the countdown shows 1 instead of 0 in
				// its final second.
				panelStartGameTimer.UpdateTimer((gameManager.GetActivateGameTimerGetLeftTimeInS() + 1).ToString());
			}
		}

		// Function <c>AddTime</c> triggers on player time adding.
		public void AddTime(int value) {
			// The new time is shown at once instead of waiting for the next Update.
			UpdateGameTimer();
			if (panelTimer != null) {
				// Green shows for half a second; the next ready check then returns to the red or
				// white colours.
				panelTimer.ChangeTimerColor(Color.green);
			}
			changeColorDelay.Wait(0.5f);
		}

		// Function <c>AddPoints</c> triggers on player points adding.
		public void AddPoints(int value) {
			if (panelPoints != null) {
				panelPoints.UpdatePoints();
			}
		}

		// Function <c>StartGame</c> triggers on start game.
		public void StartGame() {
			// Resumes the colour delay stopped by PauseGame or StopGame, so the flashing starts
			// again.
			changeColorDelay.Resume();
			panelStartGameTimer.Deactivate();
		}

		// Function <c>PauseGame</c> triggers on pause game.
		public void PauseGame() {
			panelStartGameTimer.Deactivate();
			changeColorDelay.Pause();
		}

		// Function <c>StopGame</c> triggers on stop game.
		public void StopGame() {
			changeColorDelay.Pause();
			// The pause panel opens without the resume button, so restart is the only choice after
			// the game stops.
			panelPause.Activate(false);
			// Shows "0" even if the last frame showed a small leftover value.
			panelTimer.UpdateTimer("0");
		}

		// Function <c>ResumeGame</c> triggers on resume game.
		public void ResumeGame() {
			panelInterface.Activate();
			panelPause.Deactivate();
			panelStartGameTimer.Activate();
			// Writes the countdown at once, so the panel does not show an old value for a frame.
			UpdateStartGameTimer();
		}

		// Function <c>DeactivatePanelPause</c> triggers on disabling panel pause.
		public void DeactivatePanelPause() {
			panelPause.Deactivate();
		}

		// Function <c>IfActive</c> returns whether the interface is active.
		public bool IfActive() {
			return GetGameObject().activeSelf;
		}

		#region IGameplayElement implementation
		// Function <c>GameStart</c> triggers on game starting for initialize all required variables.
		public void GameStart(IGameplayContext context) {
			// A new delay clears any pause or wait left from the previous round.
			changeColorDelay = new BRITETIX_Timer();
			UpdateGameTimer();
			panelPause.Deactivate();
			panelPoints.UpdatePoints();
		}

		// Function <c>GameUpdate</c> triggers every frame for process gameplay state.
		public void GameUpdate(IGameplayContext context) {
		}

		// Function <c>GameFinish</c> triggers when the level is finished for finalize all things.
		public void GameFinish(IGameplayContext context) { 
			// Cleared so the next round looks up the game manager again in UpdateStartGameTimer.
			gameManager = null;
		}
		#endregion

		#region IEventListener implementation
		// [IEventListener] Function specific to Project Events. Triggers when the game event is triggred.
		public void HandleEvent(GameEvent e) {
			if (e.Special == GameEvent.PAUSED) {
				// Only a game event with the PAUSED flag opens the pause panel, and it opens with
				// the resume button.
				panelPause.Activate(true);
			}
		}
		#endregion

		// Function <c>ListenerRestartClickEvent</c> triggers on restart button clicking.
		private void ListenerRestartClickEvent() {
			// Cleared before restart so the game manager is looked up again for the new round.
			gameManager = null;
			Gameplay.Restart();
		}

		// Function <c>ListenerResumeClickEvent</c> triggers on resume button clicking.
		private void ListenerResumeClickEvent() {
			Gameplay.Resume();
		}

		// Function <c>ListenerPauseButtonClickEvent</c> triggers on pause button clicking.
		private void ListenerPauseButtonClickEvent() {
			// The interface is hidden before pausing, so the pause button cannot be pressed twice.
			panelInterface.Deactivate();
			Gameplay.Pause();
		}

		// Function <c>ListenerTutorialButtonClickEvent</c> triggers on tutorial button clicking.
		private void ListenerTutorialButtonClickEvent() {
		}

		// Function <c>GetGameObject</c> returns variable with UnityEngine.GameObject type (with hash support).
		public GameObject GetGameObject() {
			return hashGameObject ?? (hashGameObject = gameObject);
		}
	}
}
