/*
 * Holds the regular and golden dumpling prefab references set on the settings object and returns
 * them through plain getters.
 */
using UnityEngine;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.Settings;

namespace Games.MashaDumplings.Managers.DumplingsManager.Settings
{
	public class DumplingsSettings : SettingsBase
    {
		public Transform dumplingPrefab;
        public Transform dumplingGoldenPrefab;

        public DumplingsSettings() { }

        protected override void InitializeInherit(GameEngineToken token)
		{
			
		}

        public Transform GetDumplingPrefab()
        {
            return dumplingPrefab;
        }

        public Transform GetDumplingGoldenPrefab()
        {
            return dumplingGoldenPrefab;
        }
    }
}
