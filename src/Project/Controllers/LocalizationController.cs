/*
 * Chooses and switches the UI language through SmartLocalization's LanguageManager. At start it
 * applies the code saved in PlayerPrefs, or else the supported system language, without saving it.
 * ChangeLanguage falls back to English for an empty or unsupported code, can save the choice, and
 * notifies listeners with a LocalizationChangedEvent.
 */
using SmartLocalization;
using UnityEngine;

namespace Project.Controllers
{
    using Project.Events;

    public class LocalizationController : MonoBehaviour
    {
        void Awake()
        {
            // Keeps the language manager alive across scene loads.
            LanguageManager.SetDontDestroyOnLoad();
        }


        void Start()
        {
            Debug.Log("Loc contr START");
            // The key is the class name followed by "_languageCode".
            string languageCode = PlayerPrefs.GetString(typeof(LocalizationController).Name + "_languageCode", string.Empty);
            if (string.IsNullOrEmpty(languageCode)) {
                languageCode = LanguageManager.Instance.GetSupportedSystemLanguageCode();
            }
            ChangeLanguage(languageCode, false);
        }

        public static string GetCurrentLanguageCode() {
            string languageCode = PlayerPrefs.GetString(typeof(LocalizationController).Name + "_languageCode", string.Empty);
            if (string.IsNullOrEmpty(languageCode)) {
                languageCode = LanguageManager.Instance.GetSupportedSystemLanguageCode();
            }
            return languageCode;
        }

        public static string GetNextLanguageName() {
            return LanguageManager.Instance.GetTextValue("NEXT_LANGUAGE_NAME");
        }

        public static string GetLanguageName() {
            return LanguageManager.Instance.GetTextValue("LANGUAGE_NAME");
        }

        /// <summary>
        /// The code of the next language is itself a text entry of the current language.
        /// </summary>
        public static bool ChangeNext(bool saveIfSuccess) {
            return ChangeLanguage(LanguageManager.Instance.GetTextValue("NEXT_LANGUAGE"), saveIfSuccess);
        }

        public static bool ChangeLanguage(string languageCode, bool saveIfSuccess) {
            var languageIsCorrect = !string.IsNullOrEmpty(languageCode) &&
                                     LanguageManager.Instance.IsLanguageSupported(languageCode);
            if (!languageIsCorrect) {
                languageCode = "en";
            }
            // Switching to the language already loaded returns false without saving or notifying.
            if (languageCode == LanguageManager.Instance.LoadedLanguage) {
                return false;
            }
            LanguageManager.Instance.ChangeLanguage(languageCode);
            if(saveIfSuccess) {
                PlayerPrefs.SetString(typeof (LocalizationController).Name + "_languageCode", languageCode);
            }
            Project.Events.Notification<LocalizationChangedEvent>.Notify(new LocalizationChangedEvent(EventSpecial.NONE));
            // Returns whether the requested code was valid. An unsupported "xx" while French is
            // loaded still switches to English, but returns false.
            return languageIsCorrect;
        }

        public static string GetText( string value ) {
            // Falls back to the key itself when no text is found.
            return LanguageManager.Instance.GetTextValue(value) ?? value;
        }
    }
}
