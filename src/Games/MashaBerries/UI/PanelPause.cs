/*
 * Pause menu panel. Initialize hooks the restart and resume buttons to listeners that raise
 * OnRestartClickEvent and OnResumeClickEvent. Destroy removes those listeners and hides the panel.
 * Activate shows the panel and sets whether the resume button is visible; CanvasInterface uses
 * this to offer only restart once the game is stopped.
 */
using System;
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelPause : PanelBase
    {
        public event ButtonClickDelegate OnRestartClickEvent;
        public event ButtonClickDelegate OnResumeClickEvent;
        public delegate void ButtonClickDelegate();

        public Button restartButton;

        public Button resumButton;

        protected override void InitializeInherit(GameEngineToken token)
        {
            this.restartButton.onClick.AddListener(this.ListenerRestartClickEvent);
            this.resumButton.onClick.AddListener(this.ListenerResumeClickEvent);
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
            this.restartButton.onClick.RemoveListener(this.ListenerRestartClickEvent);
            this.resumButton.onClick.RemoveListener(this.ListenerResumeClickEvent);
            // Hiding on teardown means a canvas disabled while paused does not leave this menu
            // open.
            this.Deactivate();
        }
        public void UpdateTimer(String value)
        {
        }
        private void ListenerRestartClickEvent()
        {
            if (this.OnRestartClickEvent != null)
            {
                this.OnRestartClickEvent();
            }
        }
        private void ListenerResumeClickEvent()
        {
            if (this.OnResumeClickEvent != null)
            {
                this.OnResumeClickEvent();
            }
        }
        public void Activate(Boolean isActivateResumeButton)
        {
            this.GetGameObject().SetActive(true);
            // Only the resume button's own object is toggled; the restart button stays visible
            // either way.
            this.resumButton.gameObject.SetActive(isActivateResumeButton);
        }
        public void Deactivate()
        {
            this.GetGameObject().SetActive(false);
        }
    }
}
