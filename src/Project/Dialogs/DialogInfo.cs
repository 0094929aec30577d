using UnityEngine;

namespace Project.Dialogs
{
    /// <summary>
    /// Атрибут диалога
    /// </summary>
    public class DialogInfo : ScriptableObject
    {
        /// <summary>
        /// Заголовок
        /// </summary>
        [Tooltip("Заголовок")]
        new public string title;

        /// <summary>
        /// Текст
        /// </summary>
        [Tooltip("Текст")]
        [Multiline(3)]
        public string text;

        /// <summary>
        /// Префаб
        /// </summary>
        [Tooltip("Префаб")]
        public GameObject prefab;

        /// <summary>
        /// Есть звук
        /// </summary>
        [Tooltip("Звук")]
        public bool SoundOn;
    }
}
