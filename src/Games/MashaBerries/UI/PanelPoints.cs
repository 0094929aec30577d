/*
 * Score panel that writes Gameplay.Context.Score into its text once at Initialize and again on
 * each UpdatePoints call, such as those from CanvasInterface.
 */
using Project;
using Games.MashaBerries.GameEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaBerries.UI
{
    public class PanelPoints : PanelBase
    {
        public Text pointsText;

        protected override void InitializeInherit(GameEngineToken token)
        {
            this.UpdatePoints();
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
        public void UpdatePoints()
        {
            this.pointsText.text = Gameplay.Context.Score.ToString();
        }
    }
}
