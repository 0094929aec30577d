/*
 * Holds one jar prefab for each of the five berry types, with a getter for each.
 * JarManager.CreateJar reads the prefab for a berry type and instantiates it under the jar panel.
 */
using Games.MashaBerries.Managers.Settings;
using UnityEngine;

namespace Games.MashaBerries.Managers.Jars.Settings
{
    public class JarSettings : SettingsBase
    {
        /// <summary>
        /// Nothing needs preparing, because the prefabs are plain serialized references.
        /// </summary>
        protected override void InitializeInherit(SettingsBase key)
        {

        }

        public Transform carrotJarPrefab;
        public Transform cherryJarPrefab;
        public Transform conesJarPrefab;
        public Transform raspberryJarPrefab;
        public Transform strawberryJarPrefab;

        public Transform GetCarrotJarPrefab()
        {
            return carrotJarPrefab;
        }

        public Transform GetCherryJarPrefab()
        {
            return cherryJarPrefab;
        }

        public Transform GetConesJarPrefab()
        {
            return conesJarPrefab;
        }

        public Transform GetRaspberryJarPrefab()
        {
            return raspberryJarPrefab;
        }

        public Transform GetStrawberryJarPrefab()
        {
            return strawberryJarPrefab;
        }
    }
}
