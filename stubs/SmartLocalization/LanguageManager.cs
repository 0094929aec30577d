// Stand-in for the SmartLocalization plug-in's LanguageManager: languages are the files Resources/Localization/<code>.json (a flat key → text object) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	/// <summary>The singleton that holds the loaded language's texts and tells its listeners when the language changes.</summary>
	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		static bool dontDestroyOnLoad;
		static readonly Dictionary<string, string> systemLanguageCodes = ("Afrikaans:af Arabic:ar Basque:eu Belarusian:be Bulgarian:bg Catalan:ca Chinese:zh-CHS Czech:cs Danish:da Dutch:nl English:en Estonian:et Faroese:fo Finnish:fi French:fr German:de Greek:el Hebrew:he Hungarian:hu Icelandic:is Indonesian:id Italian:it Japanese:ja Korean:ko Latvian:lv Lithuanian:lt Norwegian:no Polish:pl Portuguese:pt Romanian:ro Russian:ru SerboCroatian:sr Slovak:sk Slovenian:sl Spanish:es Swedish:sv Thai:th Turkish:tr Ukrainian:uk Vietnamese:vi ChineseSimplified:zh-CHS ChineseTraditional:zh-CHT")
			.Split(' ').Select(p => p.Split(':')).ToDictionary(p => p[0], p => p[1]);

		public string defaultLanguage = "en";
		public event ChangeLanguageEventHandler OnChangeLanguage;
		Dictionary<string, string> languageDatabase = new Dictionary<string, string>();
		string loadedLanguage = string.Empty;

		/// <summary>The manager, created on a new GameObject the first time it is asked for.</summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("LanguageManager");
					instance = go.AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		internal static void ResetManager() { instance = null; dontDestroyOnLoad = false; }

		public static void SetDontDestroyOnLoad()
		{
			dontDestroyOnLoad = true;
			if (instance != null) DontDestroyOnLoad(instance.gameObject);
		}

		static string LocalizationFolder { get { return Path.Combine(Resources.Root, "Localization"); } }

		void Awake()
		{
			if (instance != null && instance != this) { Destroy(this); return; }
			instance = this;
			if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
			if (IsLanguageSupported(defaultLanguage)) ChangeLanguage(defaultLanguage);
		}

		void OnDestroy()
		{
			if (instance == this) instance = null;
		}

		/// <summary>The codes of the language files present.</summary>
		List<string> GetSupportedLanguageCodes()
		{
			if (!Directory.Exists(LocalizationFolder)) return new List<string>();
			return Directory.GetFiles(LocalizationFolder, "*.json").Select(Path.GetFileNameWithoutExtension).OrderBy(c => c, StringComparer.Ordinal).ToList();
		}

		public bool IsLanguageSupported(string languageCode)
		{
			return !string.IsNullOrEmpty(languageCode) && GetSupportedLanguageCodes().Contains(languageCode);
		}

		/// <summary>The code of the device's language when a file for it is present, else an empty string.</summary>
		public string GetSupportedSystemLanguageCode()
		{
			string code;
			return systemLanguageCodes.TryGetValue(Application.systemLanguage.ToString(), out code) && IsLanguageSupported(code) ? code : string.Empty;
		}

		public string LoadedLanguage { get { return loadedLanguage; } }

		/// <summary>Loads the language's file and tells the listeners; an unsupported code is refused with an error.</summary>
		public void ChangeLanguage(string languageCode)
		{
			if (!IsLanguageSupported(languageCode))
			{
				Debug.LogError("LanguageManager.ChangeLanguage: language not supported: " + languageCode);
				return;
			}
			string file = Path.Combine(LocalizationFolder, languageCode + ".json");
			languageDatabase = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>();
			loadedLanguage = languageCode;
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		/// <summary>The text of the key in the loaded language, or null when it has none.</summary>
		public string GetTextValue(string key)
		{
			string value;
			if (key != null && languageDatabase.TryGetValue(key, out value)) return value;
			Debug.LogWarning("LanguageManager.GetTextValue: no text for the key " + key);
			return null;
		}
	}
}
