using Games.MashaDumplings.GameEngine;

namespace Games.MashaDumplings.UI
{
    /**
	 * Class <c>CanvasMain</c> is a class extending global canvas to interact with the main game canvas.
	 */
    public class CanvasMain : CanvasBase
	{
		// [CanvasBase] Function specific to Global Canvas. Called when the canvas is being loaded.
		protected override void InitializeInherit(GameEngineToken token) {
		}

		// [CanvasBase] Function specific to Global Canvas. Called when the canvas is being destroyed.
		protected override void DestroyInherit(GameEngineToken token) {
		}
	}
}
