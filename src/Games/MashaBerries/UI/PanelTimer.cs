/*
 * Round timer display. UpdateTimer sets the text and ChangeTimerColor sets its color;
 * CanvasInterface blinks it red and white under five seconds and turns it green when time is
 * added. Activate and Deactivate toggle the GameObject.
 */
using System;
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelTimer : PanelBase
    {
        public Text timerText;

        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public void UpdateTimer(String value)
        {
            this.timerText.text = value;
        }
        public void ChangeTimerColor(Color value)
        {
            this.timerText.color = value;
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
