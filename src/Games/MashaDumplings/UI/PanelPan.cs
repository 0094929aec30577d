/*
 * Exposes a serialized pan transform to other code; its initialize and destroy hooks do nothing.
 */
using Games.MashaDumplings;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.UI
{
	public class PanelPan : PanelBase
	{
		[SerializeField]
		private Transform pan;

		protected override void InitializeInherit (GameEngineToken token)
		{
			
		}

		protected override void DestroyInherit (GameEngineToken token)
		{
			
		}

		public Transform GetPan ()
		{
			return pan;
		}
	}
}
