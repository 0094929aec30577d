/*
 * Serializable tuning for one difficulty level of the bee game, read through GetSpecificParams in
 * the rules' Start, with a From/To count pair for each bee kind.
 */
using Project.GameSettings;
using UnityEngine;

namespace CYTEBEX.ValnoRio.Bees
{
    [System.Serializable]
    public class BeesGameParameters : GameParametersBase
    {
        public int beesMaxCount;
        /// <summary>
        /// spawnBee divides each bee's spline duration by this, so 2 halves its travel time and 0
        /// makes the duration infinite.
        /// </summary>
        public float speedMultipler;
        /// <summary>
        /// Number of spawns between boom bees, checked in newBee against the running spawn total.
        /// </summary>
        public int dymaniteGap;
        [Header("Обычные пчелы")]
        public int simpleBeesCountFrom;
        public int simpleBeesCountTo;

        [Header("Пчелы в очках")]
        public int glassesBeesCountFrom;
        public int glassesBeesCountTo;

        [Header("Пчелы в касках")]
        public int hardhatBeesCountFrom;
        public int hardhatBeesCountTo;

        [Header("Пчелы в шлемах")]
        public int helmetBeesCountFrom;
        public int helmetBeesCountTo;
    }
}
