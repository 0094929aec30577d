/*
 * Shows a panel that hides itself after a timed wait. Activate shows it and starts a
 * BRITETIX_Timer with Wait(2). Each frame, Update pauses that timer while the game is paused,
 * finished or not yet started, resumes it otherwise, and calls Deactivate once it reports ready.
 * Destroy hides the panel and drops the cached GameManager.
 */
using Games.MashaDumplings;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Project;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.UI
{
	public class PanelFine : PanelBase
	{
		private BRITETIX_Timer deactivateTimer;

		private GameManager gameManager;

		protected override void InitializeInherit (GameEngineToken token)
		{
			
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			gameManager = null;
			Deactivate ();
		}

		private void Update ()
		{
			// Looked up again each frame until the engine returns one.
			if (gameManager == null) {
				gameManager = GameEngine.GameEngine.GetInstance ().GetManager<GameManager> ();
			}

			// Returning here keeps the timer frozen, so the panel stays shown until play
			// continues.
			if (Gameplay.Paused || Gameplay.Finished || (gameManager != null && !gameManager.IfGameStarted())) {
				if (deactivateTimer != null && !deactivateTimer.IfPaused()) {
					deactivateTimer.
						Pause ();
				}

				return;
			}

			if (deactivateTimer != null && deactivateTimer.IfPaused()) {
				deactivateTimer.Resume ();
			}

			if (deactivateTimer != null && deactivateTimer.IfReady ()) {
				Deactivate ();
			}
		}

		public void Activate ()
		{
			GetGameObject().SetActive (true);

			// A second Activate replaces the timer and restarts the wait.
			deactivateTimer = new BRITETIX_Timer ().
				Wait (2);
		}

		public void Deactivate ()
		{
			GetGameObject().SetActive (false);

			deactivateTimer = null;
		}
	}
}
