using Project.GameSettings;
using UnityEngine;

namespace CYTEBEX.QuaneVex.Dumplings {
    [System.Serializable]
    public class DumplingsGameParameters : GameParametersBase {
        /// <summary>
        /// Seconds, by the wording of the field.
        /// </summary>
        public float showTime;              // На сколько показывать спрятанные вареники.

        public float idleDelay;             // Задержка между показом спрятанных вареников.

        /// <summary>
        /// Lower bound of the spawn count range; pairs with maxCountTo as the upper bound.
        /// </summary>
        public int maxCountFrom;            // Минимальное количество вареников для спавна.

        public int maxCountTo;              // Максимальное количество вареников для спавна.

        public float size;                  // Размер вареника.

    }
}
