/*
 * Shows a no-ads offer dialog at most once. Show only sets a flag, and the dialog appears on the
 * next scene load other than "Loading". It appears only if PlayerPrefs has no record of it being
 * shown and the no-ads good is not owned.
 */
using Project;
using Project.Dialogs;
using Project.Services;
using UnityEngine;

public class NoadsFirstTimePopupController : MonoBehaviour
{
    private static NoadsFirstTimePopupController _instance;
    private bool show;

    [SerializeField]
    private DialogInfo info;
    [SerializeField]
    private Project.Good noAdsGood;

    public static NoadsFirstTimePopupController Instance
    {
        get { return NoadsFirstTimePopupController._instance; }
        set { NoadsFirstTimePopupController._instance = value; }
    }

    void Awake()
    {
        NoadsFirstTimePopupController.Instance = this;
        // Kept across scene loads so OnLevelWasLoaded still runs after the scene that called Show
        // is replaced.
        DontDestroyOnLoad(this);
    }

    public void Show()
    {
        show = true;
    }

    void OnLevelWasLoaded(int level)
    {
        string loadedLevelName = UnityEngine.Application.loadedLevelName;
        if (show && !loadedLevelName.Equals("Loading"))
        { 
            // The flag is cleared before the checks, so one Show call is used up by one scene load
            // even when nothing is shown.
            show = false;

            bool firstTime = PlayerPrefs.GetInt("no_ads_popup_is_showed", 0) == 0;
            bool locked = !StoreService.HasItem(noAdsGood.itemId);

            // If the no-ads good is owned or the popup was already shown, the method ends here and
            // leaves the stored flag as it is.
            if (!firstTime || !locked)
                return;

            PlayerPrefs.SetInt("no_ads_popup_is_showed", 1);
            
            // Running gameplay is paused before the dialog opens.
            if (Gameplay.IsPlaying)
                Gameplay.Pause();

            StartCoroutine(Dialog.ShowDialog(info, null, null, null));
        }
    }
}
