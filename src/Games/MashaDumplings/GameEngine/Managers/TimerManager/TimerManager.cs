using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine.Managers.TimerManager.Controllers;
using System.Collections.Generic;
using UnityEngine;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.TimerManager
{
    /**
	 * Class <c>TimerManager</c> is a class extending global manager to control the timer controllers.
	 */
    public class TimerManager : ManagerBase
	{
		/// <summary>
		/// Spawn timer for new bonus timers; it is paused and resumed together with the
		/// controllers' life timers.
		/// </summary>
		private BRITETIX_Timer createTimerTimer;
		private float createTimerDelay;
		private List<TimerController> timerControllers;

		// [ManagerBase] Function specific to Global Manager. Called when the engine is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			// New bonus timers are spaced ten seconds apart.
			createTimerDelay = 10;
			createTimerTimer = new BRITETIX_Timer().Wait(createTimerDelay);
			timerControllers = new List<TimerController>();
		}

		// [ManagerBase] Function specific to Global Manager. Called on the frame when a engine is started
		// just before any of the GameEngineManager.[]Update methods are called the first time.
		protected override void StartInherit(GameEngineToken token) {
		}

		// [ManagerBase] Function specific to Global Manager. Called every frame if the manager is enabled.
		protected override void UpdateInherit(GameEngineToken token) {
		}

		// [ManagerBase] Function specific to Global Manager. Called every frame at predefined intervals from parameters.
		protected override void FixedUpdateInherit(GameEngineToken token) {
		}

		// [ManagerBase] Function specific to Global Manager. Called when the engine is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
			// The list may be null if the engine is destroyed before initialization.
			if (timerControllers != null)
				foreach (TimerController timerController in timerControllers) {
					// Destroying a controller's object here does not raise its OnDestroyEvent, so
					// the list is not changed during this loop.
					Object.Destroy(timerController.GetGameObject());
				}
		}

		// Method <c>PauseLifeTimer</c> pause of life timer delay.
		public void PauseLifeTimer() {
			createTimerTimer.Pause();
			// Every live controller is frozen, so bonus timers neither expire nor accept clicks
			// while paused.
			foreach (TimerController timerController in timerControllers) {
				timerController.PauseLifeTimer();
			}
		}

		// Method <c>ResumeLifeTimer</c> resume of life timer delay.
		public void ResumeLifeTimer() {
			createTimerTimer.Resume();
			foreach (TimerController timerController in timerControllers) {
				timerController.ResumeLifeTimer();
			}
		}

		// Method <c>ListenerTimerControllerDestroyEvent</c> triggers on controller destruction.
		private void ListenerTimerControllerDestroyEvent(TimerController timerController) {
			// Keeps the list limited to live controllers; pause and resume would otherwise reach
			// destroyed objects.
			timerControllers.Remove(timerController);
		}

	}
}
