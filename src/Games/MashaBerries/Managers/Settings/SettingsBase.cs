/*
 * Base for settings components that runs a subclass setup hook only once and caches the
 * component's Transform and GameObject on first request.
 */
using UnityEngine;

namespace Games.MashaBerries.Managers.Settings
{
	public abstract class SettingsBase : MonoBehaviour
	{
		private bool isInitialized;
		private Transform hashTransform;
		private GameObject hashGameObject;

		public void Initialize()
		{
			if (this.isInitialized == false)
			{
				// The settings object passes itself as the key argument.
				this.InitializeInherit(this);
			}

			this.isInitialized = true;
		}

		protected abstract void InitializeInherit(SettingsBase key);

		public Transform GetTransform()
		{
			// The field is filled on the first call and returned on every later one.
			return this.hashTransform ?? (this.hashTransform = this.transform);
		}

		public GameObject GetGameObject()
		{
			return this.hashGameObject ?? (this.hashGameObject = this.gameObject);
		}
	}
}
