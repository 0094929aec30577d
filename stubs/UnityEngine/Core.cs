// Stand-in for the Unity engine's services: Debug, Time, Application, Screen, SystemInfo, PlayerPrefs (kept in a JSON file), Input, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static partial class Debug
	{
		/// <summary>Every line logged, for the tests; the console gets it too unless Quiet is set.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static bool Quiet;
		public static bool isDebugBuild { get { return true; } }
		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (Lines) Lines.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		public static void LogException(Exception e, Object context) { Write("Exception: ", e); }
		public static void Assert(bool condition) { if (!condition) Write("Assert: ", "assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write("Assert: ", message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get { return time; } }
		public static float maximumDeltaTime = 0.3333333f;
		public static int frameCount { get; internal set; }
		static float _timeScale = 1f;
		public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }
		internal static float levelLoadTime;
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * _timeScale;
			time += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
		}
		internal static void ResetClock()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0;
			_timeScale = 1f;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17, WP8Player = 20
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static partial class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static string version = "1.0";
		public static string bundleIdentifier = "com.game.app";
		public static string identifier { get { return bundleIdentifier; } }
		public static string productName = "Game";
		public static string companyName = "";
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>This machine has no network for the game unless a setting says so (a probe server on this machine).</summary>
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		/// <summary>The URLs the game asked the system to open.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static void Quit() { EngineLoop.Quit(); }
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static int loadedLevel { get { return EngineLoop.ActiveSceneIndex; } }
		public static string loadedLevelName { get { return EngineLoop.ActiveSceneName; } }
		public static int levelCount { get { return 100; } }
		public static bool isLoadingLevel { get { return false; } }
		public static void LoadLevel(string name) { EngineLoop.LoadScene(name, false); }
		public static void LoadLevel(int index) { EngineLoop.LoadScene(EngineLoop.SceneNameAt(index), false); }
		public static void LoadLevelAdditive(string name) { EngineLoop.LoadScene(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.LoadScene(name, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return EngineLoop.LoadScene(EngineLoop.SceneNameAt(index), false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineLoop.LoadScene(name, true); }
		public static void CaptureScreenshot(string filename) { }
		public static void ExternalCall(string functionName, params object[] args) { }
	}

	public static partial class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 160f;
		public static int sleepTimeout;
		public static bool fullScreen = true;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static partial class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static partial class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	/// <summary>Kept in memory, written to PlayerPrefs.json under Application.persistentDataPath on Save() and at quit, read at start.</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						var saved = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
						foreach (var kv in saved) values[kv.Key] = kv.Value is long l ? (object)(int)l : kv.Value is double d ? (object)(float)d : kv.Value;
					}
				}
				return values;
			}
		}
		internal static void Reload(bool keepSavedData)
		{
			values = null;
			if (!keepSavedData && File.Exists(FilePath)) File.Delete(FilePath);
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) ? (v is float f ? f : v is int i ? i : defaultValue) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	/// <summary>Input as the tests and the host set it through the driver methods below.</summary>
	public static partial class Input
	{
		static readonly HashSet<int> buttons = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static Touch[] _touches = new Touch[0];
		static GameObject pressed, hovered;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled = true;
		public static bool simulateMouseWithTouches = true;
		public static bool touchSupported { get { return true; } }
		public static bool anyKey { get { return keys.Count > 0 || buttons.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down.Count > 0; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetButtonDown(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }

		// ----- driver: the host and the tests set the input for the next frame -----
		public static void SetMousePosition(Vector2 screen) { mousePosition = new Vector3(screen.x, screen.y, 0); }
		public static void PressMouse(Vector2 screen, int button = 0) { SetMousePosition(screen); buttons.Add(button); down.Add(button); }
		public static void ReleaseMouse(int button = 0) { buttons.Remove(button); up.Add(button); }
		public static void PressKey(KeyCode key) { keys.Add(key); keysDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { keys.Remove(key); keysUp.Add(key); }
		public static void SetTouches(params Touch[] t) { _touches = t ?? new Touch[0]; }

		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); keysDown.Clear();
			foreach (KeyCode k in keysUp) keys.Remove(k);
			keysUp.Clear();
		}
		internal static void ResetState()
		{
			buttons.Clear(); down.Clear(); up.Clear(); keys.Clear(); keysDown.Clear(); keysUp.Clear();
			_touches = new Touch[0]; pressed = hovered = null; mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}

		/// <summary>OnMouseDown / OnMouseDrag / OnMouseUp / OnMouseUpAsButton / OnMouseEnter / OnMouseExit to the collider under the pointer.</summary>
		internal static void DispatchMouse()
		{
			GameObject under = Physics2D.PickObject(mousePosition);
			if (under != hovered)
			{
				if (hovered != null) hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				if (under != null) under.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				hovered = under;
			}
			if (down.Contains(0))
			{
				pressed = under;
				if (pressed != null) pressed.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			else if (buttons.Contains(0) && pressed != null) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			if (up.Contains(0) && pressed != null)
			{
				GameObject p = pressed;
				pressed = null;
				p.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (under == p) p.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// ----- attributes -----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	public partial class PropertyAttribute : Attribute { }
	public sealed partial class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed partial class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed partial class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	public sealed partial class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed partial class MinAttribute : PropertyAttribute { public MinAttribute(float min) { } }
	public sealed partial class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	public sealed partial class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	public sealed partial class ContextMenuItemAttribute : PropertyAttribute { public ContextMenuItemAttribute(string name, string function) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	public sealed partial class ExecuteInEditMode : Attribute { }
	public sealed partial class ExecuteAlways : Attribute { }
	public sealed partial class DisallowMultipleComponent : Attribute { }
	public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	public sealed partial class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public sealed partial class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
	public sealed partial class SelectionBaseAttribute : Attribute { }
	public sealed partial class ImageEffectOpaque : Attribute { }
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; private set; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
