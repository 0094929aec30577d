using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.UI;
using UnityEngine;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.TutorialManager
{
	/**
	 * Class <c>TutorialManager</c> is a class extending global manager to control the tutorial panel.
	 */
	public class TutorialManager : ManagerBase
	{
		private GameManager.GameManager gameManager;
		private PanelTutorial panelTutorial;
		private PanelInterface panelInterface;

		/// <summary>
		/// The short delay keeps the touch that opened the tutorial from closing it at once.
		/// </summary>
		private BRITETIX_Timer tutoriaFuseClickTimer;
		/// <summary>
		/// After a touch is accepted, the tutorial still waits for this 1.5 second timer before
		/// closing.
		/// </summary>
		private BRITETIX_Timer tutoriaRequiredTimeDisplayTimer;
		private bool disableTutorial;

		// [GameEngineManager] Function specific to Global Manager. Called when the engine is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
			gameManager = GameEngine.GetInstance().GetManager<GameManager.GameManager>();
			panelTutorial = GameEngine.GetInstance().GetPanel<PanelTutorial>();
			panelInterface = GameEngine.GetInstance().GetPanel<PanelInterface>();

			tutoriaFuseClickTimer = new BRITETIX_Timer().Wait(0.2f, true);
			tutoriaRequiredTimeDisplayTimer = new BRITETIX_Timer().Wait(1.5f);
			disableTutorial = false;
		}

		// [GameEngineManager] Function specific to Global Manager. Called on the frame when a engine is started
		// just before any of the GameEngineManager.[]Update methods are called the first time.
		protected override void StartInherit(GameEngineToken token) {
			ActivateTutorial();
		}

		// [GameEngineManager] Function specific to Global Manager. Called every frame if the manager is enabled.
		protected override void UpdateInherit(GameEngineToken token) {
			// Any touch after the 0.2 second guard marks the tutorial for closing.
			if (Input.touchCount > 0 && tutoriaFuseClickTimer.IfReady()) {
				disableTutorial = true;
			}
			// Closing waits until both the touch and the minimum display time have happened.
			if (disableTutorial && tutoriaRequiredTimeDisplayTimer.IfReady()) {
				DisableTutorial();
			}
		}
		protected override void FixedUpdateInherit(GameEngineToken token) {
		}

		// [GameEngineManager] Function specific to Global Manager. Called when the engine is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
		}

		// Function <c>ActivateTutorial</c> triggers on activate the tutorial.
		public void ActivateTutorial() {
			if (panelInterface != null) {
				panelInterface.Deactivate();
			}
			// Re-arming the guard stops a touch still held from the previous screen from closing
			// the tutorial again.
			tutoriaFuseClickTimer.Wait(0.2f, true);
			disableTutorial = false;
			// The game interface is hidden first so its buttons cannot be pressed behind the
			// tutorial.
			panelTutorial.Activate();
			Activate();
		}

		// Function <c>DisableTutorial</c> triggers on disable the tutorial.
		private void DisableTutorial() {
			panelTutorial.Deactivate();
			Deactivate();
			// Closing the tutorial also resumes the game, so the game should be paused while it is
			// shown.
			gameManager.ResumeGame();
		}
	}
}
