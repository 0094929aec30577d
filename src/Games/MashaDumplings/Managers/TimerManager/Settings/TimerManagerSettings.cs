using UnityEngine;

namespace Games.MashaDumplings.Managers.TimerManager.Settings
{
    /**
	 * Class <c>TimerManagerSettings</c> is a class extending global settings to interact with the inspector.
	 */
    public class TimerManagerSettings : Managers.Settings.SettingsBase
	{
		/// <summary>
		/// Assigned in the inspector; the getter returns null if the field is left empty.
		/// </summary>
		public Transform timerPrefab;

		// [SettingsBase] Function specific to Global Settings. Called when the settings file is being loaded.
		protected override void InitializeInherit(GameEngine.GameEngineToken token) {
		}

		// Function <c>GetTimerPrefab</c> getter for TimerPrefab;
		public Transform GetTimerPrefab() {
			return timerPrefab;
		}
	}
}
