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
			Time.maximumDeltaTime = 0.3333333f;
			Application.targetFrameRate = -1;
			Application.runInBackground = false;
			Application.OpenedUrls.Clear();
			Screen.sleepTimeout = 0;
			Screen.fullScreen = true;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
			Input.multiTouchEnabled = Input.simulateMouseWithTouches = true;
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			RenderTexture.active = null;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Physics2D.ResetContacts();
			GUI.ClickedButtons.Clear();
			GUI.Shown.Clear();
			GUI.color = GUI.backgroundColor = GUI.contentColor = Color.white;
			GUI.depth = 0;
			GUI.enabled = true;
			GUI.changed = false;
			GUI.matrix = Matrix4x4.identity;
			GUI.skin = ScriptableObject.CreateInstance<GUISkin>();
			Gizmos.color = default(Color);
			Handheld.PlayedMovies.Clear();
			Caching.maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;
			Caching.spaceOccupied = 0;
			Cursor.visible = true;
			AndroidJavaObject.Calls.Clear();
			Social.Active = null;
			EventSystems.EventSystem.current = null;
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
			FB.SentRequests.Clear();
		}

		/// <summary>
		/// For tests: what lives outside the app as a test begins: the device's settings (platform, language, screen,
		/// network, hosts file), the build's name and version, a new market account, nobody signed in, an empty cloud.
		/// Reset keeps these, so a test can start the app again (or install it anew) on the same device.
		/// </summary>
		public static void ResetWorld()
		{
			Application.platform = RuntimePlatform.Android;
			Application.version = "1.0";
			Application.bundleIdentifier = "com.game.app";
			Application.productName = "Game";
			Application.companyName = "";
			Application.systemLanguage = SystemLanguage.English;
			Application.internetReachability = NetworkReachability.NotReachable;
			Screen.width = 1280;
			Screen.height = 720;
			Screen.dpi = 160f;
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
		internal static void ResetContacts()
		{
			gravity = new Vector2(0, -9.81f);
			queriesHitTriggers = true;
			touching.Clear();
		}
	}
}
