using Games.MashaDumplings.GameEngine;
using UnityEngine;

namespace Games.MashaDumplings.Managers.Settings
{
    /**
	 * Class <c>SettingsBase</c> is base class to work with Global Settings.
	 */
    public abstract class SettingsBase : ScriptableObject
	{
		/// <summary>
		/// Guards against running InitializeInherit twice when the same settings asset is loaded
		/// more than once.
		/// </summary>
		private bool isInitialized;

		// [SettingsBase] Function specific to Global Settings. Called when the settings file is being loaded.
		protected abstract void InitializeInherit(GameEngineToken token);

		// Function <c>Initialize</c> triggers when the settings file is being loaded.
		public void Initialize(GameEngineToken token) {
			// Later calls are ignored, so setup code in InitializeInherit runs once per asset.
			if (!isInitialized)     // start up code
				InitializeInherit(token);

			isInitialized = true;
		}
	}
}
