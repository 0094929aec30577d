// Stand-in for the Unity engine's immediate GUI (draws nothing; buttons can be answered by the tests), WWW (no request
// leaves this machine: any host but loopback fails at once), asset bundles, caching, Handheld, Gizmos and the Android Java bridge (records calls).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class GUIStyleState { public Color textColor; public Texture2D background; }
	public partial class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; wordWrap = other.wordWrap; name = other.name; normal.background = other.normal.background; normal.textColor = other.normal.textColor; } }
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}
	public partial class GUISkin : ScriptableObject { }
	public sealed partial class GUILayoutOption { }

	public static partial class GUI
	{
		/// <summary>The captions of the buttons that the next OnGUI pass reports as clicked (set by a test).</summary>
		public static readonly HashSet<string> ClickedButtons = new HashSet<string>();
		/// <summary>The texts shown by labels and buttons in the last OnGUI passes.</summary>
		public static readonly List<string> Shown = new List<string>();
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		public delegate void WindowFunction(int id);
		static bool Button(string text) { Shown.Add(text); return text != null && ClickedButtons.Remove(text); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void Label(Rect position, string text) { Shown.Add(text); }
		public static bool Button(Rect position, string text) { return Button(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(text); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { func(id); return clientRect; }
	}

	public static partial class GUILayout
	{
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(default(Rect), text); }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}

	public static partial class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public enum FullScreenMovieControlMode { Hidden = 3 }
	public enum FullScreenMovieScalingMode { AspectFill = 2 }
	public static partial class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	public partial class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static partial class Caching
	{
		public static long maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;
		public static bool IsVersionCached(string url, int version) { return false; }
	}

	/// <summary>HTTP only to this machine (loopback); every other host fails at once with a connection error.</summary>
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		string _error;

		/// <summary>Host names that lead to a server on this machine, as entries of a hosts file would: name → loopback base address.</summary>
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();

		public WWW(string url)
		{
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri named) && Hosts.TryGetValue(named.Host, out string local)) url = local.TrimEnd('/') + named.PathAndQuery;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || string.IsNullOrEmpty(uri.Host) || !(uri.IsLoopback))
			{
				_error = "Couldn't connect to host";
				return;
			}
			var req = new HttpRequestMessage(HttpMethod.Get, uri);
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage resp = await client.SendAsync(req);
					if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e) { _error = e.Message; }
			});
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public bool isDone { get { return task == null || task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0.5f; } }
		public string error { get { return isDone ? _error : null; } }
		public Texture2D texture { get { var t = new Texture2D(4, 4); return t; } }
		public AssetBundle assetBundle { get { return error == null && isDone ? new AssetBundle() : null; } }
		public void Dispose() { }
	}

	/// <summary>Records each Java call the game makes; returns defaults.</summary>
	public partial class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		public string ClassName { get; private set; }
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; Calls.Add("new " + className); }
		public void CallStatic(string methodName, params object[] args) { Calls.Add(ClassName + "." + methodName); }
		public T GetStatic<T>(string fieldName) { Calls.Add(ClassName + "." + fieldName); return Default<T>(); }
		public void Dispose() { }
		static T Default<T>()
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}
	}
	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine
{
	public partial class GUIStyle
	{
		public string name = "";
		/// <summary>A style of the skin by name; it has a blank background.</summary>
		public static implicit operator GUIStyle(string str) { var s = new GUIStyle { name = str }; s.normal.background = new Texture2D(32, 32); return s; }
	}

	public interface ISocialPlatform { }
	/// <summary>Unity's social API: no platform is active.</summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
	}
}
