using UnityEngine;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.Settings;

namespace Games.MashaDumplings.Managers.CollectableObjectsManager.Settings {
    /// <summary>
    /// Установки применяемые менеджером объектов.
    /// </summary>
    public class CollectableObjectsSettings: SettingsBase {
        /// <summary>
        /// Список префабов доступных объектов.
        /// </summary>
        public Transform[] objectPrefabs;
        /// <summary>
        /// Список префабов визуала объектов.
        /// </summary>
        public Transform[] objectGlowPrefabs;

        protected override void InitializeInherit (GameEngineToken token) {}

        /// <summary>
        /// Возвращает префаб объекта (по сиду).
        /// </summary>
        /// <param name="sid">Сид объекта</param>
        public Transform GetObjectPrefab (int sid) {
            // sid indexes the array directly, so it must be between 0 and the prefab count minus
            // one.
            return this.objectPrefabs[sid];
        }

        /// <summary>
        /// Возвращает визуал объекта (по сиду).
        /// </summary>
        /// <param name="sid">Сид визуала</param>
        public Transform GetObjectGlowPrefab (int sid) {
            // Indexed the same way as objectPrefabs, so both arrays must list matching entries at
            // each sid.
            return this.objectGlowPrefabs[sid];
        }

        /// <summary>
        /// Возвращает список объектов.
        /// </summary>
        /// <returns>Список объектов</returns>
        public Transform[] GetObjectPrefabs () {
            return this.objectPrefabs;
        }
    }
}
