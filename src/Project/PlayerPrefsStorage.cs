/*
 * Saves and loads objects as strings in PlayerPrefs under a given name, with JSON serialization
 * done through the object's ISyncData methods. Objects without ISyncData are silently ignored.
 */
using UnityEngine;

namespace Project
{
    public class PlayerPrefsStorage : IDataStorage
    {
        private IObjectSerializer _serializer = new Object2JsonSerializer();

        public void SaveObjectData(string name, object obj)
        {
            var syncObj = obj as ISyncData;
            if (syncObj == null)
                return;
            var data = syncObj.GetSyncData(_serializer);
            PlayerPrefs.SetString(name, data);
        }

        public void LoadObjectData(string name, object obj)
        {
            var syncObj = obj as ISyncData;
            if (syncObj == null)
                return;

            // A missing key gives an empty string, which is still passed to SetSyncData.
            var data = PlayerPrefs.GetString(name);
            syncObj.SetSyncData(_serializer, data);
        }
    }
}
