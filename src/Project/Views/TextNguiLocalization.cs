using Project.Controllers;
using Project.Events;
using UnityEngine;

namespace Project.Views
{
    /// <summary>
    /// Localizes an NGUI label by treating its authored text as the key. The key is captured once
    /// on first enable. Every later refresh, on enable, at Start and on each localization change,
    /// looks it up again.
    /// </summary>
    public class TextNguiLocalization : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private UILabel textField;

        /// <summary>
        /// Holds the key, not the translated text. The null guard keeps the first value, so later
        /// calls do not use an already-translated string as the key.
        /// </summary>
        private string defaultText;

        void Start()
        {
            if (defaultText == null)
            {
                defaultText = textField.text;
            }
            textField.text = LocalizationController.GetText(defaultText);
        }

        void OnEnable()
        {
            if (defaultText == null)
            {
                defaultText = textField.text;
            }
            textField.text = LocalizationController.GetText(defaultText);
            // The listener is only active between OnEnable and OnDisable. While disabled, the
            // object catches up on its next enable.
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        public void HandleEvent(LocalizationChangedEvent e)
        {
            textField.text = LocalizationController.GetText(defaultText);
        }
    }
}
