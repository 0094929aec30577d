/*
 * Serializable parameter set for one difficulty level: jar and object counts plus show time and
 * the delay between shows.
 */
using System;
using Project.GameSettings;

namespace Games.MashaBerries
{
    [Serializable]
    public class BerriesGameParameters : GameParametersBase
    {
        public int jarsCount;
        public int objectsCount;
        public float showTime;
        public float delayBetweenShows;
    }
}
