/*
 * Shows a native rate-the-app dialog. Its texts come from localization keys and its store targets
 * from the app settings, and the result is passed to an optional callback.
 */
using UnityEngine;
using Project.Controllers;

public class NativePopups
{
    #region Static methods

    public static void ShowRatePopup(System.Action<MNDialogResult> resultDelegate)
    {
        MobileNativeRateUs rate = new MobileNativeRateUs(LocalizationController.GetText("rate_popup_title"), LocalizationController.GetText("rate_popup_body"), LocalizationController.GetText("rate_popup_ok"), LocalizationController.GetText("rate_popup_later"), LocalizationController.GetText("rate_popup_cancel"));
        rate.SetAndroidAppUrl(Project.AppSettings.current.androidRateUrl);
        rate.SetAppleId(Project.AppSettings.current.iosRateUrl);
        // A null delegate is skipped, so the popup still opens but nobody receives its result.
        if (resultDelegate != null)
        {
            rate.OnComplete += resultDelegate;
        }
        rate.Start();
    }

    #endregion
}
