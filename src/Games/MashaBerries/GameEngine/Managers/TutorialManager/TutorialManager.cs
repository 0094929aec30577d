/*
 * Shows the tutorial panel over the game and closes it after the player touches the screen.
 * ActivateTutorial hides the interface panel, shows the tutorial panel and re-arms a short fuse
 * timer. UpdateInherit sets a flag on a touch once the fuse timer is ready, and when the display
 * timer is also ready it hides the tutorial and has GameManager resume the game.
 */
using UnityEngine;

using Games.MashaBerries.Core;
using Games.MashaBerries.UI;

namespace Games.MashaBerries.GameEngine.Managers.TutorialManager
{
	public class TutorialManager : ManagerBase
	{
		private Games.MashaBerries.GameEngine.Managers.GameManager.GameManager gameManager;
		private Games.MashaBerries.UI.PanelTutorial panelTutorial;
		private Games.MashaBerries.UI.PanelInterface panelInterface;

		private Games.MashaBerries.Core.BRITETIX_Timer tutoriaFuseClickTimer;
		private Games.MashaBerries.Core.BRITETIX_Timer tutoriaRequiredTimeDisplayTimer;
		private bool disableTutorial;

		public TutorialManager()
		{
		}

		protected override void InitializeInherit(GameEngineToken token)
		{
			this.gameManager = GameEngine.GetInstance().GetManager<Games.MashaBerries.GameEngine.Managers.GameManager.GameManager>();
			this.panelTutorial = GameEngine.GetInstance().GetPanel<Games.MashaBerries.UI.PanelTutorial>();
			this.panelInterface = GameEngine.GetInstance().GetPanel<Games.MashaBerries.UI.PanelInterface>();

			// Touches are ignored until this 0.2 s timer is ready; the display timer, armed only
			// here, keeps the tutorial up for at least 1.5 s from initialization.
			this.tutoriaFuseClickTimer = new Games.MashaBerries.Core.BRITETIX_Timer().Wait(0.2f, true);
			this.tutoriaRequiredTimeDisplayTimer = new Games.MashaBerries.Core.BRITETIX_Timer().Wait(1.5f);
			this.disableTutorial = false;

		}

		protected override void StartInherit(GameEngineToken token)
		{
			this.ActivateTutorial();
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			// Input.touchCount counts current touches, so a touch held down is enough; the flag
			// stays set until ActivateTutorial clears it.
			if (Input.touchCount > 0 && this.tutoriaFuseClickTimer.IfReady())
			{
				this.disableTutorial = true;
			}

			if (this.disableTutorial && this.tutoriaRequiredTimeDisplayTimer.IfReady())
			{
				DisableTutorial();
			}
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{
		}

		protected override void DestroyInherit(GameEngineToken token)
		{
		}

		public void ActivateTutorial()
		{
			// Guarded so a missing interface panel is skipped.
			if (this.panelInterface != null)
			{
				this.panelInterface.Deactivate();
			}

			this.tutoriaFuseClickTimer.Wait(0.2f, true);
			disableTutorial = false;
			this.panelTutorial.Activate();
			this.Activate();
		}

		/// <summary>
		/// Hides the tutorial panel and this manager, then resumes play through GameManager.
		/// </summary>
		private void DisableTutorial()
		{
			this.panelTutorial.Deactivate();
			this.Deactivate();

			gameManager.ResumeGame();
		}
	}
}
