/*
 * Localizes a uGUI Text component in the same way. The authored text is stored once as the key,
 * translated on enable and at Start, and translated again on each localization change while the
 * object is enabled.
 */
using Project.Controllers;
using Project.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Project.Views
{
    public class TextUiLocalization : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private Text textField;

        /// <summary>
        /// Set only once, from the first text seen. OnEnable runs before Start, so this captures
        /// the authored key before it is overwritten with a translation.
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
