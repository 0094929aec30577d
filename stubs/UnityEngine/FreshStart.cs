// Stand-in for the Unity player's start-up state: what EngineLoop.Reset puts back so that each reset begins as a new run of the player.
namespace UnityEngine
{
	public static partial class EngineLoop
	{
		/// <summary>The engine's settings and records, and those of the plug-ins' stand-ins, as a new run of the player has them.</summary>
		static void FreshStart(bool keepSavedData)
		{
			Object.ResetIds();
			Time.fixedDeltaTime = 0.02f;
			Application.OpenedUrls.Clear();
			Screen.sleepTimeout = 0;
			Physics2D.ResetContacts();
			GUI.ClickedButtons.Clear();
			GUI.Shown.Clear();
			GUI.color = Color.white;
			GUI.depth = 0;
			GUI.matrix = Matrix4x4.identity;
			GUI.skin = ScriptableObject.CreateInstance<GUISkin>();
			Caching.maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;
			AndroidJavaObject.Calls.Clear();
			Social.Active = null;
			// Notifications the system holds go with the app (a new install), not with a second start.
			if (!keepSavedData) AndroidLocalNotificationCenter.Pending.Clear();
			UICamera.ResetTouch();
			UIButton.current = null;
			UIPopupList.current = null;
			UITweener.current = null;
			UIPanel.list.Clear();
			LeanTween.ResetTweens();
			SmartLocalization.LanguageManager.ResetManager();
			TouchScript.TouchManager.ResetManager();
			Soomla.Store.SoomlaStore.ResetSdk();
			Soomla.Profile.ProfileEvents.ResetEvents();
			AppodealAds.Unity.Api.Appodeal.ResetSdk();
			OneSignal.ResetSdk();
			NerdFlurry.ResetRun();
			MobileNativeRateUs.ResetRun();
		}

		/// <summary>
		/// For tests: what lives outside the app as a test begins: the device's settings (platform, language, screen,
		/// network, hosts file), a new market account, nobody signed in, an empty cloud.
		/// Reset keeps these, so a test can start the app again (or install it anew) on the same device.
		/// </summary>
		public static void ResetWorld()
		{
			Application.platform = RuntimePlatform.Android;
			Application.systemLanguage = SystemLanguage.English;
			Application.internetReachability = NetworkReachability.NotReachable;
			Screen.width = 1280;
			Screen.height = 720;
			WWW.Hosts.Clear();
			Soomla.Store.SoomlaStore.ResetAccount();
			Soomla.Profile.SoomlaProfile.ResetForTest();
			Parse.ParseServer.Clear();
		}
	}

	public partial class Object
	{
		internal static void ResetIds() { _nextId = 1; }
	}

	public static partial class Physics2D
	{
		internal static void ResetContacts() { touching.Clear(); }
	}
}
