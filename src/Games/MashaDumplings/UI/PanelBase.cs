/*
 * Base for UI panels: Initialize runs the subclass setup hook once until Destroy clears the flag,
 * and the transform and game object are cached on first access.
 */
using Games.MashaDumplings.GameEngine;
using UnityEngine;

namespace Games.MashaDumplings.UI
{
	public abstract class PanelBase : MonoBehaviour
	{
		private bool isInitialized;

		private Transform hashTransform;

		private GameObject hashGameObject;

		protected abstract void InitializeInherit (GameEngineToken token);

		protected abstract void DestroyInherit (GameEngineToken token);

		public void Initialize (GameEngineToken token)
		{
			// A second call before Destroy skips the hook.
			if (!isInitialized) {
				InitializeInherit (token);
			}

			isInitialized = true;
		}

		public void Destroy (GameEngineToken token)
		{
			// Clearing the flag first lets a later Initialize run the setup hook again.
			isInitialized = false;

			DestroyInherit (token);
		}

		public Transform GetTransform ()
		{
			return hashTransform ?? (hashTransform = transform);
		}

		public GameObject GetGameObject ()
		{
			return hashGameObject ?? (hashGameObject = gameObject);
		}
	}
}
