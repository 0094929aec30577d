/*
 * Coordinates the berry game's run states by switching the berries, jar and Masha animation
 * managers, music, the canvas interface and the gameplay clock on and off together.
 * InitializeInherit caches the sibling managers and the game parameters, and StartInherit then
 * pauses everything. Play only begins after ResumeGame arms a countdown, which UpdateInherit polls
 * before calling StartGame. PauseGame and StopGame undo StartGame in the same way, but StopGame
 * sets a flag that UpdateInherit always honours, so a stopped game is never restarted from here.
 * Score and time bonuses pass through here so the gameplay context and the on-screen counters stay
 * in step.
 */
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BarriesManager;
using Games.MashaBerries.GameEngine.Managers.Jars;
using Games.MashaBerries.GameEngine.Managers.MashaAnimationManager;
using Games.MashaBerries.GameEngine.Managers.MusicManager;
using Games.MashaBerries.GameEngine.Managers.TutorialManager;
using Games.MashaBerries.Types;
using Project;
using UnityEngine;

namespace Games.MashaBerries.GameEngine.Managers.GameManager
{
    public class GameManager : ManagerBase
    {
        private BerriesManager berriesManager;
        private JarManager jarManager;
        private TutorialManager.TutorialManager tutorialManager;
        private MusicManager.MusicManager musicManager;
        private MashaAnimationManager.MashaAnimationManager mashaAnimationManager;

        // Main settings
        private BerriesGameParameters gameSettings;

        // For pause and continue
        private BRITETIX_Timer activateGameTimer;
        private int currentLevel;
        private BRITETIX_Timer changeLevelTimer;
        private double changeLevelLeftTimeInMs;

        // Status items
        private bool isGameStopped;
        private bool isGameStarted;
        private bool isGamePaussed;

        public GameManager()
        {

        }

        #region ManagerBase

        protected override void InitializeInherit(GameEngineToken token)
        {
            // Registers this manager with the gameplay context before the sibling managers are
            // looked up; every later call to a cached manager relies on this method having run
            // first.
            Project.Gameplay.AddElement(this);
            berriesManager = GameEngine.GetInstance().GetManager<BerriesManager>();
            jarManager = GameEngine.GetInstance().GetManager<JarManager>();
            tutorialManager = GameEngine.GetInstance().GetManager<TutorialManager.TutorialManager>();
            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();
            mashaAnimationManager = GameEngine.GetInstance().GetManager<MashaAnimationManager.MashaAnimationManager>();
            // The cast assumes the current game supplies BerriesGameParameters; GetLevelSettings
            // returns this same object.
            gameSettings = (BerriesGameParameters)Project.Gameplay.Context.Game.GetSpecificParams();
        }

        protected override void StartInherit(GameEngineToken token)
        {
            // The game opens paused: the managers are deactivated, music is silenced and the clock
            // is stopped until ResumeGame is called.
            PauseGame();
        }

        protected override void UpdateInherit(GameEngineToken token)
        {
            // While the game is stopped or paused, no countdown is polled, so a countdown set by
            // ResumeGame only runs once isGamePaussed has been cleared.
            if (isGameStopped || isGamePaussed)
                return;
            if (activateGameTimer != null)
            {
                // StartGame runs on the first frame the countdown reports ready; clearing the
                // timer first keeps it from starting the game twice.
                if (activateGameTimer.IfReady())
                {
                    activateGameTimer = null;
                    StartGame();
                }
                return;
            }
        }

        protected override void FixedUpdateInherit(GameEngineToken token)
        {

        }

        protected override void DestroyInherit(GameEngineToken token)
        {

        }

        #endregion

        #region Controlling System

        public void ListenerTutorialButtonClickEvent()
        {
            // Pausing first halts the berries, jars, music and clock before the tutorial is shown.
            PauseGame();
            tutorialManager.ActivateTutorial();
        }

        private void StartGame()
        {
            berriesManager.Activate();
            // Each manager is activated before its timer resumes, mirroring PauseGame, which
            // deactivates before pausing.
            berriesManager.ResumeBerriesLifeTimer();
            jarManager.Activate();
            mashaAnimationManager.Activate();
            mashaAnimationManager.ResumeTimer();
            musicManager.AudioPlay(MusicType.BackgroundMusic, true);
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                GameEngine.GetInstance().canvasInterface.StartGame();
            // isGameStarted becomes true only here, after every manager is running; PauseGame and
            // StopGame reset it.
            isGameStarted = true;
            Project.Gameplay.Context.Time.Start();
        }

        public void PauseGame()
        {
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                GameEngine.GetInstance().canvasInterface.PauseGame();
            berriesManager.Deactivate();
            berriesManager.PauseBerriesLifeTimer();
            jarManager.Deactivate();
            mashaAnimationManager.Deactivate();
            mashaAnimationManager.PauseTimer();
            musicManager.AudioStopAll();
            isGamePaussed = true;
            isGameStarted = false;
            Project.Gameplay.Context.Time.Stop();
        }

        public void StopGame()
        {
            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                GameEngine.GetInstance().canvasInterface.StopGame();
            // Unlike PauseGame, this leaves isGamePaussed as it is and sets isGameStopped, which
            // UpdateInherit checks first, so a pending countdown can no longer call StartGame.
            isGameStopped = true;
            berriesManager.Deactivate();
            berriesManager.PauseBerriesLifeTimer();
            jarManager.Deactivate();
            mashaAnimationManager.Deactivate();
            mashaAnimationManager.PauseTimer();
            musicManager.AudioStopAll();
            isGameStarted = false;
            Project.Gameplay.Context.Time.Stop();
        }

        public void ResumeGame()
        {
            // While the tutorial is open, resuming only closes the pause panel; the game stays
            // paused and no countdown is armed.
            if (tutorialManager.IfActivate())
            {
                if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                    GameEngine.GetInstance().canvasInterface.DeactivatePanelPause();
                return;
            }

            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
            {
                // With an active interface the player gets a three-second countdown, whose
                // remaining seconds GetActivateGameTimerGetLeftTimeInS reports. Without an
                // interface, the zero wait lets the next Update start the game at once.
                activateGameTimer = new BRITETIX_Timer().Wait(3);
                GameEngine.GetInstance().canvasInterface.ResumeGame();
            }
            else
            {
                activateGameTimer = new BRITETIX_Timer().Wait(0);
            }
            isGamePaussed = false;
        }

        public bool IfGameStopped()
        {
            return isGameStopped;
        }

        public bool IfGamePaussed()
        {
            return isGamePaussed;
        }

        public bool IfGameStarted()
        {
            return isGameStarted;
        }

        #endregion

        public void AddTime(int value)
        {
            // The time limit is raised in the gameplay context first, then the on-screen timer is
            // given the same amount.
            Project.Gameplay.Context.Time.AddLimit(value);

            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                GameEngine.GetInstance().canvasInterface.AddTime(value);
        }

        public void AddPoints(int value)
        {
            Project.Gameplay.Context.AddScore(value);

            if (GameEngine.GetInstance().canvasInterface && GameEngine.GetInstance().canvasInterface.IfActive())
                GameEngine.GetInstance().canvasInterface.AddPoints(value);
        }

        public BerriesGameParameters GetLevelSettings()
        {
            return gameSettings;
        }

        /// <summary>
        /// Returns 0 when no countdown is pending, which is also the case once StartGame has run.
        /// </summary>
        public int GetActivateGameTimerGetLeftTimeInS()
        {
            return activateGameTimer != null ? activateGameTimer.GetLeftTimeInS() : 0;
        }
    }
}
