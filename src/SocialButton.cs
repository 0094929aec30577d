/*
 * A social-network button that opens a localized link. The URL is looked up from linkKey in Start
 * and OnEnable, and again on every language change. A click first goes through the connection
 * check in PopupController, which is given OpenSocial as its callback. If reportAnalytics is set,
 * an analytics event named after the current difficulty is also logged.
 */
using System.Collections.Generic;
using Project;
using Project.Analytics;
using Project.Buttons;
using Project.Controllers;
using Project.Events;
using UnityEngine;

public class SocialButton : CustomButton, IEventListener<LocalizationChangedEvent>
{
    [SerializeField]
    private string linkKey;

    /// <summary>
    /// Stays null until Start or OnEnable resolves it, and OpenSocial does nothing while it is
    /// null.
    /// </summary>
    private string url;

    [SerializeField]
    private string name;

    [SerializeField]
    private bool reportAnalytics;

    override protected void DoOnClick()
    {
        PopupController.Instance.CheckConnection(PopupController.ConnectionDialogType.SocianNet, OpenSocial);
    }

    private void OpenSocial()
    {
        if (url != null)
        {
            Application.OpenURL(url);

            if (reportAnalytics)
            {
                var eventParameters = new Dictionary<string, string> ( ) ;
                // The serialized name is sent as the tap_social parameter.
                eventParameters.Add("tap_social", name);
                AnalyticsService.LogEvent(App.CurrentDifficulty.ToString(), eventParameters, false);
            }

        }
    }

    private void Start()
    {
        url = LocalizationController.GetText(linkKey);
        // Registered in Start and removed in OnDestroy, so the URL keeps following language
        // changes even while the button is disabled.
        Notification<LocalizationChangedEvent>.AddListener(this);
    }

    private void OnEnable()
    {
        url = LocalizationController.GetText(linkKey);
    }

    private void OnDestroy()
    {
        Notification<LocalizationChangedEvent>.RemoveListener(this);
    }

    public void HandleEvent(LocalizationChangedEvent e)
    {
        url = LocalizationController.GetText(linkKey);
    }
}
