/*
 * Shows a localized label followed by a space and the build version string. The text is set each
 * time the object is enabled and again on each localization change. It listens for changes only
 * while enabled.
 */
using UnityEngine;
using Project.Controllers;
using Project.Events;

namespace Project.HUD
{
    public class ProjectVersionHUD : MonoBehaviour, IEventListener<LocalizationChangedEvent>
    {
        [SerializeField]
        private string localiationText;

        void OnEnable()
        {
            UIHelper.SetText(gameObject, LocalizationController.GetText(localiationText) + " " + MGProjectBuildInfo.current.GetVersionString());
            Notification<LocalizationChangedEvent>.AddListener(this);
        }

        void OnDisable()
        {
            Notification<LocalizationChangedEvent>.RemoveListener(this);
        }

        public void HandleEvent(LocalizationChangedEvent e)
        {
            UIHelper.SetText(gameObject, LocalizationController.GetText(localiationText) + " " + MGProjectBuildInfo.current.GetVersionString());
        }
    }
}
