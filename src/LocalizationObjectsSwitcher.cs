/*
 * Shows only the GameObjects tagged with the current language code and hides the rest. It does
 * this once in Start and again whenever a LocalizationChangedEvent arrives, which it only hears
 * while the component is enabled.
 */
using System;
using Project.Controllers;
using Project.Events;
using UnityEngine;

public class LocalizationObjectsSwitcher : MonoBehaviour, IEventListener<LocalizationChangedEvent>
{
    [Serializable]
    public class LocalizationObjectContainer
    {
        /// <summary>
        /// Compared against LocalizationController.GetCurrentLanguageCode() with ordinal string
        /// equality, so case must match exactly.
        /// </summary>
        public string langCode;
        public GameObject gameObject;
    }

    [SerializeField]
    private LocalizationObjectContainer[] items;

    private void Start()
    {
        UpdateObjects();
    }

    private void UpdateObjects()
    {
        // All non-matching entries are hidden before any matching entry is shown. If one
        // GameObject is listed under two codes, it ends up active when either code is current. If
        // no code matches, every entry is hidden; if several match, all of them are shown.
        string currentCode = LocalizationController.GetCurrentLanguageCode();
        for (int i = 0; i < items.Length; i++)
        {
            LocalizationObjectContainer item = items[i];
            if (!item.langCode.Equals(currentCode))
            {
                item.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < items.Length; i++)
        {
            LocalizationObjectContainer item = items[i];
            if (item.langCode.Equals(currentCode))
            {
                item.gameObject.SetActive(true);
            }
        }
    }

    private void OnEnable()
    {
        Notification<LocalizationChangedEvent>.AddListener(this);
    }

    private void OnDisable()
    {
        Notification<LocalizationChangedEvent>.RemoveListener(this);
    }

    public void HandleEvent(LocalizationChangedEvent e)
    {
        UpdateObjects();
    }
}
