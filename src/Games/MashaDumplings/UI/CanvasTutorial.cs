/*
 * Supplies empty initialize and destroy hooks for a canvas derived from CanvasBase, so setting it
 * up or tearing it down adds nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using Games.MashaDumplings.UI;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;

namespace Games.MashaDumplings.UI
{
	public class CanvasTutorial : CanvasBase
	{
		protected override void InitializeInherit (GameEngineToken token)
		{
			
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			
		}
	}
}
