/*
 * Spawns and tracks the game's dumplings and turns taps into dumpling clicks. Each Update first
 * runs a small touch state machine. Then, when the active spawn timer fires, it creates a batch of
 * DumplingController objects through PanelDumplings, configures them from the game's
 * DumplingsGameParameters and subscribes to their destroy and collect events. Those listeners
 * shorten the spawn timer and lower the live count, and the destroy listener also drops the
 * controller from the list, so the list and _currentDumplingsCount change together. PauseLifeTimer
 * and ResumeLifeTimer freeze and restart the manager's timers along with every live dumpling.
 */
using System.Collections.Generic;
using System.Linq;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.MashaDumplings.Managers;
using Games.MashaDumplings.UI;
using UnityEngine;
using CYTEBEX.QuaneVex.Dumplings;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.GameEngine.Managers.DumplingsManager
{
	public class DumplingsManager : ManagerBase
	{
		/// <summary>
		/// Seconds between spawns in game mode 1; InitializeInherit replaces this starting value
		/// with 8.
		/// </summary>
		private float createDumplingDelay = 2f;
		/// <summary>
		/// Seconds between the extra-golden batches spawned in every mode other than 1.
		/// </summary>
		private float createDumplingForObjectsGameDelay = 12f;
		private int createDumplingsIncrementer = 1;

		private PanelDumplings panelDumplings;

		private BRITETIX_Timer createDumplingTimer;
		private BRITETIX_Timer createDumplingForObjectsGameTimer;

		/// <summary>
		/// Every dumpling created here that is still alive; entries leave only through the destroy
		/// listener, and DestroyInherit destroys the game objects of those still listed.
		/// </summary>
		private List<DumplingController> dumplingControllers;

		private float dumplingControllerLifeTime;
		private float dumplingShowSpeed;
		private float dumplingHideSpeed;
		private float dumplingMoveToPanSpeed;

		/// <summary>
		/// Starts at 1 and grows by one per collected dumpling; its remainders modulo 14 and 18
		/// pick the golden kinds of the next mode-1 batch.
		/// </summary>
		private int collectedDumplingsIncrementer;

		/// <summary>
		/// Goes from Deactivated to ActivationWaiting when a touch starts, to Activated when all
		/// fingers lift, and back to Deactivated 0.05 s later through DeactivateWrongTouchDetector.
		/// </summary>
		private enum WrongTouchDetectorState
		{
			Deactivated,
			ActivationWaiting,
            ActivationWaiting_2,
			Activated
		}

		BRITETIX_Timer wrongClickDetectorLockTimer;
		BRITETIX_Timer wrongClickDetectorTimer;
		private WrongTouchDetectorState wrongTouchDetectorState;

		/// <summary>
		/// Dumplings spawned and not yet collected or dropped; it caps the size of each new batch
		/// at maxCountTo.
		/// </summary>
		private int _currentDumplingsCount;

		private float difficultyIncreaseDelay;

		BRITETIX_Timer difficultyIncreaseTimer;
		BRITETIX_Timer difficultyIncreaseOffTimer;

		private DumplingsGameParameters _gameSettings;

		protected override void InitializeInherit(GameEngineToken token)
		{
			createDumplingTimer = new BRITETIX_Timer();
			createDumplingForObjectsGameTimer = new BRITETIX_Timer().Wait(createDumplingForObjectsGameDelay);

			dumplingControllers = new List<DumplingController>();

            // Assumes the current game's specific parameters are DumplingsGameParameters; any
            // other type makes this cast throw.
            _gameSettings = (DumplingsGameParameters)Project.Gameplay.Context.Game.GetSpecificParams();

			createDumplingDelay = 8;

			dumplingControllerLifeTime = _gameSettings.showTime;

            // idleDelay drives both the show and the hide speed, while showTime sets how long each
            // dumpling lives.
            dumplingShowSpeed = _gameSettings.idleDelay;
            dumplingHideSpeed = _gameSettings.idleDelay;
            dumplingMoveToPanSpeed = 3f;

			collectedDumplingsIncrementer = 1;

			wrongClickDetectorLockTimer = new BRITETIX_Timer();

			panelDumplings = GameEngine.GetInstance().GetPanel<PanelDumplings>();

			difficultyIncreaseDelay = 10;

			difficultyIncreaseTimer = new BRITETIX_Timer().Wait(difficultyIncreaseDelay);

			difficultyIncreaseOffTimer = new BRITETIX_Timer().Wait(60);
		}

		protected override void StartInherit(GameEngineToken token)
		{

		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			if (GameEngine.GetInstance().GetGameMode() == 1)
			{
			}

			// The lock timer, restarted for 0.05 s on each deactivation, keeps new touches from
			// re-arming the detector during that time.
			if (wrongClickDetectorLockTimer.IfReady())
			{
				if (Input.touchCount > 0 && wrongTouchDetectorState == WrongTouchDetectorState.Deactivated)
				{
					wrongTouchDetectorState = WrongTouchDetectorState.ActivationWaiting;
				}

				// Lifting all fingers arms a 0.05 s window, and the detector resets below once it
				// elapses.
				if (Input.touchCount == 0 && wrongTouchDetectorState == WrongTouchDetectorState.ActivationWaiting)
				{
					wrongClickDetectorTimer = new BRITETIX_Timer().Wait(.05f);
					wrongTouchDetectorState = WrongTouchDetectorState.Activated;
				}
			}

			if (wrongTouchDetectorState == WrongTouchDetectorState.Activated && wrongClickDetectorTimer != null && wrongClickDetectorTimer.IfReady())
			{
				DeactivateWrongTouchDetector();
			}

			bool ifLaunchCreateDumplings = false;
			bool ifLaunchGoldenDumpling = false;
			bool ifLaunchExtraGoldenDumpling = false;

			if (GameEngine.GetInstance().GetGameMode() == 1)
			{
				// Each firing re-arms the full createDumplingDelay; the listeners' 0.1 s waits
				// only bring the next firing forward.
				if (createDumplingTimer.IfReady())
				{
					createDumplingTimer.Wait(createDumplingDelay);

					ifLaunchCreateDumplings = true;
					// Example: after 13 collections the value is 14, which gives a golden batch.
					// At 18 the extra-golden kind wins, golden is cleared and the value jumps to
					// 19, so the next firing doesn't repeat it. At 126, divisible by both, only
					// extra golden is spawned.
					ifLaunchGoldenDumpling = collectedDumplingsIncrementer % 14 == 0;
					ifLaunchExtraGoldenDumpling = collectedDumplingsIncrementer % 18 == 0;

					if (ifLaunchExtraGoldenDumpling)
					{
						collectedDumplingsIncrementer++;
						ifLaunchGoldenDumpling = false;
					}

					createDumplingsIncrementer++;
				}
			}
			else
			{
				// Outside mode 1, the only spawns are extra-golden batches every
				// createDumplingForObjectsGameDelay seconds.
				if (createDumplingForObjectsGameTimer.IfReady())
				{
					createDumplingForObjectsGameTimer = new BRITETIX_Timer().Wait(createDumplingForObjectsGameDelay);

					ifLaunchCreateDumplings = true;
					ifLaunchExtraGoldenDumpling = true;
				}
			}

			if (ifLaunchCreateDumplings)
			{
				// Random.Range with ints excludes the upper bound, hence the +1, so maxCountTo
				// itself can be drawn.
				int dumplingsCount = UnityEngine.Random.Range(_gameSettings.maxCountFrom, _gameSettings.maxCountTo + 1);
                // Keeps the live count within maxCountTo: with maxCountTo 4 and 3 alive, a roll of
                // 4 becomes 1, and a cap of zero or less skips the loop.
                dumplingsCount = Mathf.Min(_gameSettings.maxCountTo - _currentDumplingsCount, dumplingsCount);

				for (int i = 1; i <= dumplingsCount; i++)
				{
					DumplingController dumplingController = panelDumplings.CreateDumpling(ifLaunchGoldenDumpling, ifLaunchExtraGoldenDumpling);
					dumplingController.SetScale(_gameSettings.size);
					dumplingController.SetLifeTimer(dumplingControllerLifeTime);
					// Both listeners keep _currentDumplingsCount and the list in step as dumplings
					// leave play.
					dumplingController.OnDestroyEvent += ListenerDumplingControllerDestroyEvent;
					dumplingController.OnCollectEvent += ListenerDumplingControllerCollectEvent;

					dumplingController.SetShowSpeed(dumplingShowSpeed).SetHideSpeed(dumplingHideSpeed).SetMoveToPanSpeed(dumplingMoveToPanSpeed);

					dumplingControllers.Add(dumplingController);
                    _currentDumplingsCount++;
				}
			}
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{

		}

		protected override void DestroyInherit(GameEngineToken token)
		{
			if (dumplingControllers != null)
			{
				foreach (DumplingController dumplingController in dumplingControllers)
				{
					Object.Destroy(dumplingController.GetGameObject());
				}
			}
		}

		/// <summary>
		/// Returns the detector to its idle state and makes Update ignore touches for the next 0.05
		/// s.
		/// </summary>
		public void DeactivateWrongTouchDetector()
		{
			wrongTouchDetectorState = WrongTouchDetectorState.Deactivated;
			wrongClickDetectorTimer = null;
			wrongClickDetectorLockTimer.Wait(.05f);
		}

		/// <summary>
		/// Needs InitializeInherit to have run, as the timers and list it touches are created
		/// there.
		/// </summary>
		public void PauseLifeTimer()
		{
			createDumplingTimer.Pause();
			createDumplingForObjectsGameTimer.Pause();

			if (difficultyIncreaseTimer != null)
			{
				difficultyIncreaseTimer.Pause();
			}
			difficultyIncreaseOffTimer.Pause();

			foreach (var dumplingController in dumplingControllers)
			{
				dumplingController.PauseLifeTimer();
			}
		}

		public void ResumeLifeTimer()
		{
			createDumplingTimer.Resume();
			createDumplingForObjectsGameTimer.Resume();

			if (difficultyIncreaseTimer != null)
			{
				difficultyIncreaseTimer.Resume();
			}
			difficultyIncreaseOffTimer.Resume();

			foreach (var dumplingController in dumplingControllers)
			{
				dumplingController.ResumeLifeTimer();
			}
		}

		/// <summary>
		/// Hit-tests the pointer position against every live dumpling and fires the click of each
		/// one whose rect contains it, so overlapping dumplings are all clicked.
		/// </summary>
		public void CheckDumplingClick()
		{
            Vector2 tapPos = GameEngine.GetInstance().mainCanvasCamera.ScreenToWorldPoint(Input.mousePosition);

			// Walking from the end keeps the indices valid if a click leads to the controller
			// being removed from the list.
			for (int i = dumplingControllers.Count - 1; i >= 0; i--)
			{
				var dumplingController = dumplingControllers[i];
				RectTransform rectTransform = dumplingController.GetRectTransform();
				// Moving the world point into the dumpling's local space lets rect.Contains test
				// it even when the dumpling is moved or scaled.
				Vector2 localTapPos = rectTransform.worldToLocalMatrix.MultiplyPoint(tapPos);

                if (rectTransform.rect.Contains(localTapPos))
                {
                    dumplingController.ActivateClickEvent();
                }
            }
        }

		/// <summary>
		/// Only a dumpling that ends by its timer or without being collected is counted down here,
		/// since a collected one was already counted down in the collect listener. Either way it
		/// leaves the list.
		/// </summary>
		private void ListenerDumplingControllerDestroyEvent(DumplingController script)
		{
			// Если уронили пельмень - вызываем таймер
			if (script.IfTimer() || !script.IfCollected())
			{
				createDumplingTimer.Wait(.1f);
				_currentDumplingsCount--;
			}

			dumplingControllers.Remove(script);
		}

		private void ListenerDumplingControllerCollectEvent(DumplingController script)
		{
			// Если собрали пельмень - вызываем таймер
			createDumplingTimer.Wait(.1f);

			// This count feeds the golden-batch checks in UpdateInherit.
			collectedDumplingsIncrementer++;

			_currentDumplingsCount--;
		}

	}
}
