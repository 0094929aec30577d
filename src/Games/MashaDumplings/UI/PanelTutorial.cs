/*
 * Shows or hides the tutorial panel by toggling its game object active; the initialize and destroy
 * hooks are empty.
 */
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
	public class PanelTutorial : PanelBase
	{
		protected override void InitializeInherit (GameEngineToken token)
		{
			
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			
		}

		public void Activate ()
		{
			GetGameObject().SetActive (true);
		}

		public void Deactivate ()
		{
			GetGameObject().SetActive (false);
		}
	}
}
