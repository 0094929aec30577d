/*
 * Keeps a UI Text showing the string for localizedKey. Start caches the Text, subscribes to
 * language changes and applies the current language at once. OnDestroy unsubscribes only while a
 * manager instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(UnityEngine.UI.Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;        

        public string localizedKey = "INSERT_KEY_HERE";	

	    // Use this for initialization
	    void Start ()
	    {						
		    textObject = GetComponent<Text>();
            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;
            OnChangeLanguage(languageManager);
	    }	

	    void OnDestroy()
        {
            // HasInstance is checked first so that teardown does not go through Instance when no
            // manager exists.
            if(LanguageManager.HasInstance)
		        LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;            
	    }

        void OnChangeLanguage(LanguageManager languageManager)
	    {
		    textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
	    }

    }

}
