/*
 * Sets a label to the localized text for a difficulty, chosen from three inspector keys, and
 * refreshes it when the localization changes. The difficulty is either the current one or the
 * highest opened, depending on useCurrentLevel.
 */
using System;
using Project.Controllers;
using Project.Events;
using UnityEngine;

namespace Project.Views
{
    public class DifficultyNGULabelSetter : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private UILabel textField;

        [SerializeField]
        private string easyText;

        [SerializeField]
        private string normalText;

        [SerializeField]
        private string hardText;

        private string defaultText;

        [SerializeField]
        private bool useCurrentLevel = true;

        private void initDefaultText()
        {
            DifficultyMode mode;

            if (useCurrentLevel == true)
            {
                mode = App.CurrentDifficulty;
            }
            else
            {
                mode = App.Player.Progress.GetMaxOpenedDifficultyLevel();
            }

            // A mode matching none of the three cases leaves defaultText unchanged, which is null
            // on first use.
            switch (mode)
            {
                case DifficultyMode.Easy:
                    defaultText = easyText;
                    break;
                case DifficultyMode.Normal:
                    defaultText = normalText;
                    break;
                case DifficultyMode.Hard:
                    defaultText = hardText;
                    break;
            }
        }

        private void Start()
        {
            initDefaultText();
            textField.text = LocalizationController.GetText(defaultText);
        }

        /// <summary>
        /// The key is recomputed on each enable, so a difficulty change made while disabled shows
        /// after re-enabling. Start repeats the same work.
        /// </summary>
        private void OnEnable()
        {
            initDefaultText();
            textField.text = LocalizationController.GetText(defaultText);
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        public void HandleEvent(LocalizationChangedEvent e)
        {
            // Only the lookup is redone; the key chosen at the last enable is kept.
            textField.text = LocalizationController.GetText(defaultText);
        }
    }
}
