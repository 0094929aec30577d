/*
 * Pre-start countdown panel. UpdateTimer writes the given string into its text, and Activate and
 * Deactivate toggle the panel's GameObject; CanvasInterface does this around start, pause and
 * resume.
 */
using System;
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelStartGameTimer : PanelBase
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
