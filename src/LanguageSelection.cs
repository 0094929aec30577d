/*
 * Fills an NGUI popup list with the known localization languages and writes the picked entry back
 * to Localization.language whenever the popup changes. Refresh runs in Awake, so the items exist
 * before Start attaches the change handler.
 */
using UnityEngine;

#region Localization

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Awake ()
    {
        mList = GetComponent<UIPopupList>();
        Refresh();
    }

    void Start ()
    {
        EventDelegate.Add(mList.onChange, delegate ()
        {
            Localization.language = UIPopupList.current.value;
        });
    }

    public void Refresh ()
    {
        if (mList != null && Localization.knownLanguages != null)
        {
            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                mList.items.Add(Localization.knownLanguages[i]);
            }

            // Selects the current language, so the popup opens on it after the list is rebuilt.
            mList.value = Localization.language;
        }
    }
}

#endregion
