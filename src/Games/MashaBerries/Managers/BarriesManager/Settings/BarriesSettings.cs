using Games.MashaBerries.Managers.Settings;
using UnityEngine;

namespace Games.MashaBerries.Managers.BarriesManager.Settings
{
    /// <summary>
    /// Prefab references for regular, golden, timer and candy items, assigned in the inspector; no
    /// initialization logic.
    /// </summary>
    public class BarriesSettings : SettingsBase
    {
        public Transform carrotPrefab;
        public Transform cherryPrefab;
        public Transform conesPrefab;
        public Transform raspberryPrefab;
        public Transform strawberryPrefab;

        [HeaderAttribute("Золотой префаб:")]
        public Transform carrotGoldenPrefab;
        public Transform cherryGoldenPrefab;
        public Transform conesGoldenPrefab;
        public Transform raspberryGoldenPrefab;
        public Transform strawberryGoldenPrefab;

        [HeaderAttribute("Таймер:")]
        public Transform timerPrefab;

        [HeaderAttribute("Конфеты:")]
        public Transform candyPrefab;

        protected override void InitializeInherit(SettingsBase key)
        {

        }

        public Transform GetCarrotPrefab()
        {
            return carrotPrefab;
        }

        public Transform GetCherryPrefab()
        {
            return cherryPrefab;
        }

        public Transform GetConesPrefab()
        {
            return conesPrefab;
        }

        public Transform GetRaspberryPrefab()
        {
            return raspberryPrefab;
        }

        public Transform GetStrawberryPrefab()
        {
            return strawberryPrefab;
        }


        public Transform GetCarrotGoldenPrefab()
        {
            return carrotGoldenPrefab;
        }

        public Transform GetCherryGoldenPrefab()
        {
            return cherryGoldenPrefab;
        }

        public Transform GetConesGoldenPrefab()
        {
            return conesGoldenPrefab;
        }

        public Transform GetRaspberryGoldenPrefab()
        {
            return raspberryGoldenPrefab;
        }

        public Transform GetStrawberryGoldenPrefab()
        {
            return strawberryGoldenPrefab;
        }

        public Transform GetTimerPrefab()
        {
            return timerPrefab;
        }

        /// <summary>
        /// The first letter of "Сandy" in this name is Cyrillic, so callers have to spell it the
        /// same way.
        /// </summary>
        public Transform GetСandyPrefab()
        {
            return candyPrefab;
        }
    }
}
