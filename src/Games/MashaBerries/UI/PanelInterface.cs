/*
 * HUD panel with tutorial and pause buttons. Initialize hooks the Unity button clicks to private
 * listeners that re-raise them as plain C# events, which CanvasInterface subscribes to, and
 * Destroy removes the same listeners. Activate and Deactivate toggle the panel's GameObject.
 */
using System;
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelInterface : PanelBase
    {
        public event ButtonClickDelegate OnTutorialButtonClickEvent;
        public event ButtonClickDelegate OnPauseButtonClickEvent;
        public delegate void ButtonClickDelegate();

        public Button tutorialButton;

        public Button pauseButton;

        protected override void InitializeInherit(GameEngineToken token)
        {
            // Method-group listeners on the same instance compare equal, so RemoveListener in
            // DestroyInherit removes these.
            this.tutorialButton.onClick.AddListener(this.ListenerTutorialButtonClickEvent);
            this.pauseButton.onClick.AddListener(this.ListenerPauseButtonClickEvent);
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
            this.tutorialButton.onClick.RemoveListener(this.ListenerTutorialButtonClickEvent);
            this.pauseButton.onClick.RemoveListener(this.ListenerPauseButtonClickEvent);
        }
        public void UpdateTimer(String value)
        {
        }
        private void ListenerTutorialButtonClickEvent()
        {
            // A click with no subscriber is ignored rather than invoking a null delegate.
            if (this.OnTutorialButtonClickEvent != null)
            {
                this.OnTutorialButtonClickEvent();
            }
        }
        private void ListenerPauseButtonClickEvent()
        {
            if (this.OnPauseButtonClickEvent != null)
            {
                this.OnPauseButtonClickEvent();
            }
        }
        public void Activate()
        {
            this.GetGameObject().SetActive(true);
        }
        public void Deactivate()
        {
            this.GetGameObject().SetActive(false);
        }
    }
}
