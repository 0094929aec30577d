/*
 * Runs the game session: it starts, pauses, resumes and stops the dumplings, timer,
 * collectable-object and animation managers together, and it advances through the configured
 * levels. Resuming never starts play directly; it arms activateGameTimer (3 s while the canvas
 * interface is active, otherwise 0), and UpdateInherit calls StartGame once that fires. Level time
 * is kept in changeLevelTimer, whose remaining time is saved at pause or stop and restored when
 * play starts again. InitializeInherit must run before the other methods, since it fetches the
 * managers and settings they use.
 */
using UnityEngine;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager;
using Games.MashaDumplings.GameEngine.Managers.TimerManager;
using Games.MashaDumplings.GameEngine.Managers.TutorialManager;
using Games.MashaDumplings.GameEngine.Managers.MashaAnimationManager;
using Games.MashaDumplings.Managers.CollectableObjectsManager;
using Games.MashaDumplings.Managers.GameManager.Settings;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.GameManager
{
	public class GameManager : ManagerBase
	{
		private DumplingsManager.DumplingsManager dumplingsManager;
		private CollectableObjectsManager collectableObjectsManager;
		private TimerManager.TimerManager timerManager;
		private TutorialManager.TutorialManager tutorialManager;
		private MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

		private GameSettings gameSettings;

		/// <summary>
		/// The countdown before play begins; while it is non-null a start is pending and level
		/// progression is held off.
		/// </summary>
		BRITETIX_Timer activateGameTimer;

		private int currentLevel;
		private BRITETIX_Timer changeLevelTimer;
		/// <summary>
		/// Remaining level time in milliseconds, saved on pause or stop and handed back to
		/// changeLevelTimer in StartGame.
		/// </summary>
		private double changeLevelLeftTimeInMs;

		private bool isGameStopped;
		private bool isGameStarted;
		private bool isGamePaussed;

		protected override void InitializeInherit(GameEngineToken token)
		{
			dumplingsManager = GameEngine.GetInstance().GetManager<DumplingsManager.DumplingsManager>();
			collectableObjectsManager = GameEngine.GetInstance().GetManager<CollectableObjectsManager>();
			timerManager = GameEngine.GetInstance().GetManager<TimerManager.TimerManager>();
			tutorialManager = GameEngine.GetInstance().GetManager<TutorialManager.TutorialManager>();
			mashaAnimationManager = GameEngine.GetInstance().GetManager<MashaAnimationManager.MashaAnimationManager>();

			gameSettings = GameEngine.GetInstance().GetSettings<GameSettings>();

			currentLevel = 0;
			// The first level's timer starts here, and its full time is saved so the first
			// StartGame restores it.
			changeLevelTimer = new BRITETIX_Timer().Wait(GetLevelSettings().levelTime);
			changeLevelLeftTimeInMs = changeLevelTimer.GetLeftTimeInMs();
		}

		/// <summary>
		/// Pausing and then resuming puts every subsystem on hold and arms the start countdown, so
		/// the game begins from UpdateInherit like any later resume.
		/// </summary>
		protected override void StartInherit(GameEngineToken token)
		{
			PauseGame();
			ResumeGame();
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			if (isGameStopped || isGamePaussed) return;

			// While a countdown is pending only it is checked; the level timer is looked at again
			// only after StartGame.
			if (this.activateGameTimer != null)
			{
				if (this.activateGameTimer.IfReady())
				{
					this.activateGameTimer = null;
					this.StartGame();
				}
			}
			else if (this.changeLevelTimer.IfReady())
			{
				currentLevel++;
				// At the last level the index is clamped and a 999999 s timer keeps it there: with
				// three levels the index goes 0, 1, 2 and then stays at 2.
				if (currentLevel >= gameSettings.GetLevelSettings().Length)
				{
					currentLevel = gameSettings.GetLevelSettings().Length - 1;
					this.changeLevelTimer = new BRITETIX_Timer().Wait(999999);
				}
				else
				{
					this.changeLevelTimer = new BRITETIX_Timer().Wait(GetLevelSettings().levelTime);
				}
			}
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{

		}

		protected override void DestroyInherit(GameEngineToken token)
		{

		}

		/// <summary>
		/// Reverses PauseGame for each subsystem and then restores the saved level time.
		/// </summary>
		private void StartGame()
		{
			this.dumplingsManager.Activate();
			this.dumplingsManager.ResumeLifeTimer();

			this.timerManager.Activate();
			this.timerManager.ResumeLifeTimer();

			this.collectableObjectsManager.ResumeLifeTimer();

			this.mashaAnimationManager.Activate();
			this.mashaAnimationManager.ResumeTimer();

			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				GameEngine.GetInstance().canvasInterface.StartGame();
			}

			// Restores the remaining level time saved at pause, so time spent paused or counting
			// down does not count toward the level. Wait takes seconds.
			this.changeLevelTimer.Wait(this.changeLevelLeftTimeInMs / 1000);

			this.isGameStarted = true;

            Project.Gameplay.Context.Time.Start();
		}

		public void PauseGame()
		{
			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				GameEngine.GetInstance().canvasInterface.PauseGame();
			}

			this.dumplingsManager.Deactivate();
			this.dumplingsManager.PauseLifeTimer();

			this.timerManager.Deactivate();
			this.timerManager.PauseLifeTimer();

			this.collectableObjectsManager.PauseLifeTimer();

			this.mashaAnimationManager.Deactivate();
			this.mashaAnimationManager.PauseTimer();

			// Saving only after a start stops a pause during the countdown, or the pause in
			// StartInherit, from overwriting the time saved earlier.
			if (this.isGameStarted)
			{
				this.changeLevelLeftTimeInMs = this.changeLevelTimer.GetLeftTimeInMs();
			}

			this.isGamePaussed = true;
			this.isGameStarted = false;

			Project.Gameplay.Context.Time.Stop();
		}

		public void StopGame()
		{
			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				GameEngine.GetInstance().canvasInterface.StopGame();
			}

			// Once this is set, UpdateInherit returns at once, so neither level progression nor a
			// pending countdown continues.
			this.isGameStopped = true;

			this.dumplingsManager.Deactivate();
			this.dumplingsManager.PauseLifeTimer();

			this.timerManager.Deactivate();
			this.timerManager.PauseLifeTimer();

			this.collectableObjectsManager.PauseLifeTimer();

			this.mashaAnimationManager.Deactivate();
			this.mashaAnimationManager.PauseTimer();

			this.changeLevelLeftTimeInMs = this.changeLevelTimer.GetLeftTimeInMs();

			this.isGameStarted = false;

			Project.Gameplay.Context.Time.Stop();
		}

		public void ResumeGame()
		{
			// While the tutorial is active only the pause panel is hidden; isGamePaussed stays
			// set, so UpdateInherit stays idle until ResumeGame is called again with the tutorial
			// off.
			if (tutorialManager.IfActivate())
			{
				if ((bool)GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
				{
					GameEngine.GetInstance().canvasInterface.DeactivatePanelPause();
				}

				return;
			}

			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				// A 3 s countdown is used when the interface is shown; without the interface, the
				// start comes on the next update.
				activateGameTimer = new BRITETIX_Timer().Wait(3);

				GameEngine.GetInstance().canvasInterface.ResumeGame();
			}
			else
			{
				this.activateGameTimer = new BRITETIX_Timer().Wait(0);
			}

			this.isGamePaussed = false;
		}

		public bool IfGameStopped()
		{
			return this.isGameStopped;
		}

		public bool IfGamePaussed()
		{
			return this.isGamePaussed;
		}

		public bool IfGameStarted()
		{
			return this.isGameStarted;
		}

		/// <summary>
		/// AddTime and AddPoints both forward to the gameplay context and mirror the change on the
		/// interface only when it is active.
		/// </summary>
		public void AddTime(int value)
		{
			Project.Gameplay.Context.Time.AddLimit(value);
			
			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				GameEngine.GetInstance().canvasInterface.AddTime(value);
			}
		}

		public void AddPoints(int value)
		{
			Project.Gameplay.Context.AddScore(value);

			if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
			{
				GameEngine.GetInstance().canvasInterface.AddPoints(value);
			}
		}

		/// <summary>
		/// Indexes the configured levels by currentLevel, which UpdateInherit clamps to the last
		/// entry.
		/// </summary>
		public GameSettings.LevelSettings GetLevelSettings()
		{
			return gameSettings.GetLevelSettings()[currentLevel];
		}

		/// <summary>
		/// Returns 0 when no countdown is pending.
		/// </summary>
		public int GetActivateGameTimerGetLeftTimeInS()
		{
			return activateGameTimer == null ? 0 : activateGameTimer.GetLeftTimeInS();
		}
	}
}
