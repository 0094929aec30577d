// Stand-in for the Unity engine's services: Debug, Time, Application, Screen, PlayerPrefs (kept in a JSON file), Input, and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static partial class Debug
	{
		/// <summary>Every line logged, for the tests; the console gets it too unless Quiet is set.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static bool Quiet;
		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (Lines) Lines.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
	}

	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
		static float _timeScale = 1f;
		public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }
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
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			_timeScale = 1f;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11
	}
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10 }

	public static partial class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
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
		public static void Quit() { EngineLoop.Quit(); }
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static int loadedLevel { get { return EngineLoop.ActiveSceneIndex; } }
		public static string loadedLevelName { get { return EngineLoop.ActiveSceneName; } }
		public static void LoadLevel(string name) { EngineLoop.LoadScene(name, false); }
		public static void LoadLevel(int index) { EngineLoop.LoadScene(EngineLoop.SceneNameAt(index), false); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.LoadScene(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineLoop.LoadScene(name, true); }
	}

	public static partial class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}
	public static partial class SleepTimeout { public const int NeverSleep = -1; }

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
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Backspace = 8, Escape = 27, Space = 32, Menu = 319 }

	/// <summary>Input as the tests and the host set it through the driver methods below.</summary>
	public static partial class Input
	{
		static readonly HashSet<int> buttons = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch[] _touches = new Touch[0];
		static GameObject pressed, hovered;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>Keys by their Unity name ("space", "escape", ...).</summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) && GetKeyDown(k); }

		// ----- driver: the host and the tests set the input for the next frame -----
		public static void SetMousePosition(Vector2 screen) { mousePosition = new Vector3(screen.x, screen.y, 0); }
		public static void PressMouse(Vector2 screen, int button = 0) { SetMousePosition(screen); buttons.Add(button); down.Add(button); }
		public static void ReleaseMouse(int button = 0) { buttons.Remove(button); up.Add(button); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetTouches(params Touch[] t) { _touches = t ?? new Touch[0]; }

		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); keysDown.Clear();
		}
		internal static void ResetState()
		{
			buttons.Clear(); down.Clear(); up.Clear(); keysDown.Clear();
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
	public sealed partial class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed partial class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public sealed partial class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
	public sealed partial class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed partial class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	public sealed partial class ExecuteInEditMode : Attribute { }
	public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.Serialization
{
	/// <summary>Game files name this namespace in their usings, so it has to exist.</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class FormerlySerializedAsAttribute : Attribute { }
}
