/*
 * Runs the in-game HUD. Each frame it writes the remaining time, truncated to two decimals, into
 * the timer panel, refreshes the pre-start countdown from the GameManager, and calls
 * Gameplay.Finish when the timer value is exactly zero. It registers itself with Gameplay as a
 * gameplay element and as a GameEvent listener, so its gameplay callbacks and the PAUSED event
 * switch panels on and off. OnEnable subscribes to the panel button events and initializes all
 * five panels with one shared GameEngineToken, and OnDisable reverses both. A single
 * BRITETIX_Timer paces every timer color change.
 */
using System;
using Project;
using Project.Events;
using Games.MashaBerries.Core;
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.GameManager;
using UnityEngine;

namespace Games.MashaBerries.UI
{
    public class CanvasInterface : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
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

        /// <summary>
        /// Phase of the under-five-seconds blink: true after red was set, so the next ready step
        /// sets white.
        /// </summary>
        private bool isPrevTimerColorRed;

        /// <summary>
        /// Recreated in Awake and in GameStart. Color changes happen only when it is ready, and
        /// Wait sets how long the current color holds.
        /// </summary>
        private BRITETIX_Timer changeColorDelay;

        private GameObject hashGameObject;

        private void OnEnable()
        {
            Gameplay.AddElement(this);
            Notification<GameEvent>.AddListener(this);
            this.panelPause.OnRestartClickEvent += new PanelPause.ButtonClickDelegate(this.ListenerRestartClickEvent);
            this.panelPause.OnResumeClickEvent += new PanelPause.ButtonClickDelegate(this.ListenerResumeClickEvent);
            this.panelInterface.OnPauseButtonClickEvent += new PanelInterface.ButtonClickDelegate(this.ListenerPauseButtonClickEvent);
            this.panelInterface.OnTutorialButtonClickEvent += new PanelInterface.ButtonClickDelegate(this.ListenerTutorialButtonClickEvent);
            // Reuses a GameEngineToken already on this object or adds one, so every panel gets the
            // same token.
            var existingToken = GetComponent<GameEngineToken>();
            var gameEngineToken = existingToken != null ? existingToken : GetGameObject().AddComponent<GameEngineToken>();
            this.panelStartGameTimer.Initialize(gameEngineToken);
            this.panelTimer.Initialize(gameEngineToken);
            this.panelPause.Initialize(gameEngineToken);
            this.panelInterface.Initialize(gameEngineToken);
            this.panelPoints.Initialize(gameEngineToken);
        }
        private void OnDisable()
        {
            Gameplay.RemoveElement(this);
            Notification<GameEvent>.RemoveListener(this);
            this.panelPause.OnRestartClickEvent -= new PanelPause.ButtonClickDelegate(this.ListenerRestartClickEvent);
            this.panelPause.OnResumeClickEvent -= new PanelPause.ButtonClickDelegate(this.ListenerResumeClickEvent);
            this.panelInterface.OnPauseButtonClickEvent -= new PanelInterface.ButtonClickDelegate(this.ListenerPauseButtonClickEvent);
            this.panelInterface.OnTutorialButtonClickEvent -= new PanelInterface.ButtonClickDelegate(this.ListenerTutorialButtonClickEvent);
            // If OnEnable added the token, it is found again here, so the panels are torn down
            // with the token they were initialized with.
            var existingToken = GetComponent<GameEngineToken>();
            var gameEngineToken = existingToken != null ? existingToken : GetGameObject().AddComponent<GameEngineToken>();
            this.panelStartGameTimer.Destroy(gameEngineToken);
            this.panelTimer.Destroy(gameEngineToken);
            this.panelPause.Destroy(gameEngineToken);
            this.panelInterface.Destroy(gameEngineToken);
            this.panelPoints.Destroy(gameEngineToken);
        }
        private void Awake()
        {
            this.changeColorDelay = new BRITETIX_Timer();
        }
        private void Update()
        {
            this.UpdateGameTimer();
            this.UpdateStartGameTimer();
            // Runs after both displays are refreshed; only an exact 0f value triggers Finish.
            if (Gameplay.Context.Time.TimerValue == 0f)
            {
                Gameplay.Finish();
            }
        }
        private void UpdateGameTimer()
        {
            var timerValue = Gameplay.Context.Time.TimerValue;
            // Truncates to two decimals: precision 2 gives gridge 100, so 4.999 becomes
            // floor(499.9) / 100 = 4.99 and is never rounded up to 5.
            const Int32 precision = (int)(2 < 0 ? 0 : 2);
            var gridge = (Int32)Math.Pow(10, precision);
            timerValue = (Single)(Math.Floor(timerValue * gridge) / gridge);
            if (this.panelTimer != null)
            {
                this.panelTimer.UpdateTimer(timerValue.ToString());
            }
            // While a wait runs, neither the blink nor the reset to white happens, which keeps the
            // green set by AddTime visible for its 0.5 s.
            if (this.changeColorDelay.IfReady())
            {
                // Below five seconds the color flips between red and white, and each flip holds
                // for 1 s.
                if (timerValue < 5f)
                {
                    if (!this.isPrevTimerColorRed)
                    {
                        if (this.panelTimer != null)
                        {
                            this.panelTimer.ChangeTimerColor(Color.red);
                        }
                        this.changeColorDelay.Wait(1f);
                    }
                    else
                    {
                        if (this.panelTimer != null)
                        {
                            this.panelTimer.ChangeTimerColor(Color.white);
                        }
                        this.changeColorDelay.Wait(1f);
                    }
                    this.isPrevTimerColorRed = !this.isPrevTimerColorRed;
                }
                else
                {
                    // At five seconds or more the text is set white on every ready frame without a
                    // wait, and the next blink starts from red.
                    if (this.panelTimer != null)
                    {
                        this.panelTimer.ChangeTimerColor(Color.white);
                    }
                    this.isPrevTimerColorRed = false;
                }
            }
        }
        private void UpdateStartGameTimer()
        {
            if (Gameplay.Finished)
            {
                return;
            }

            // Fetched lazily and cached; GameFinish and the restart listener clear it so the next
            // round fetches it again.
            if (null == this.gameManager)
            {
                this.gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameManager>();
            }
            if (this.gameManager != null)
            {
                // Shows the returned left time plus one, so a returned 0 is shown as 1.
                this.panelStartGameTimer.UpdateTimer((this.gameManager.GetActivateGameTimerGetLeftTimeInS() + 1).ToString());
            }
        }
        /// <summary>
        /// Refreshes the time, turns it green and restarts the delay for 0.5 s, so the next color
        /// step waits.
        /// </summary>
        public void AddTime(Int32 value)
        {
            this.UpdateGameTimer();
            if (this.panelTimer != null)
            {
                this.panelTimer.ChangeTimerColor(Color.green);
            }
            this.changeColorDelay.Wait(0.5f);
        }
        /// <summary>
        /// Redraws the score from Gameplay.Context.Score.
        /// </summary>
        public void AddPoints(Int32 value)
        {
            if (this.panelPoints != null)
            {
                this.panelPoints.UpdatePoints();
            }
        }
        public void StartGame()
        {
            this.changeColorDelay.Resume();
            this.panelStartGameTimer.Deactivate();
        }
        public void PauseGame()
        {
            this.panelStartGameTimer.Deactivate();
            this.changeColorDelay.Pause();
        }
        /// <summary>
        /// Shows the pause panel with the resume button hidden, leaving only restart, and sets the
        /// timer text to 0.
        /// </summary>
        public void StopGame()
        {
            this.changeColorDelay.Pause();
            this.panelPause.Activate(false);
            this.panelTimer.UpdateTimer("0");
        }
        /// <summary>
        /// Restores the HUD buttons hidden by the pause listener and refreshes the countdown at
        /// once instead of waiting for the next frame.
        /// </summary>
        public void ResumeGame()
        {
            this.panelInterface.Activate();
            this.panelPause.Deactivate();
            this.panelStartGameTimer.Activate();
            this.UpdateStartGameTimer();
        }
        public void DeactivatePanelPause()
        {
            this.panelPause.Deactivate();
        }
        public Boolean IfActive()
        {
            return this.GetGameObject().activeSelf;
        }
        /// <summary>
        /// A new delay timer drops any wait or pause left over from the previous round before time
        /// and score are redrawn.
        /// </summary>
        public void GameStart(IGameplayContext context)
        {
            this.changeColorDelay = new BRITETIX_Timer();
            this.UpdateGameTimer();
            this.panelPause.Deactivate();
            this.panelPoints.UpdatePoints();
        }
        public void GameUpdate(IGameplayContext context)
        {
        }
        public void GameFinish(IGameplayContext context)
        {
            this.gameManager = null;
        }
        public void HandleEvent(GameEvent e)
        {
            // Shows the pause panel with its resume button visible.
            if (e.Special == GameEvent.PAUSED)
            {
                this.panelPause.Activate(true);
            }
        }
        private void ListenerRestartClickEvent()
        {
            // Cleared before Restart so the next round fetches a fresh manager.
            this.gameManager = null;
            Gameplay.Restart();
        }
        private void ListenerResumeClickEvent()
        {
            Gameplay.Resume();
        }
        private void ListenerPauseButtonClickEvent()
        {
            this.panelInterface.Deactivate();
            Gameplay.Pause();
        }
        private void ListenerTutorialButtonClickEvent()
        {
            // Uses the manager cached by UpdateStartGameTimer.
            this.gameManager.ListenerTutorialButtonClickEvent();
        }
        public GameObject GetGameObject()
        {
            return this.hashGameObject ?? (this.hashGameObject = gameObject);
        }
    }
}
