/*
 * A canvas that adds no work to either CanvasBase hook; both overrides are empty.
 */
using Games.MashaBerries.GameEngine;

namespace Games.MashaBerries.UI
{
    public class CanvasMain : CanvasBase
    {
        protected override void InitializeInherit(GameEngineToken token)
        {
        }
        protected override void DestroyInherit(GameEngineToken token)
        {
        }
    }
}
