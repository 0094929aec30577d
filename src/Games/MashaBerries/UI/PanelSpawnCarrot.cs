/*
 * A panel that adds no work to either PanelBase hook; both overrides are empty.
 */
using Games.MashaBerries.GameEngine;

namespace Games.MashaBerries.UI
{
    public class PanelSpawnCarrot : PanelBase
    {
        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
    }
}
