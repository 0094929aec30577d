// Stand-in for the Unity engine's immediate GUI (draws nothing; buttons can be answered by the tests), WWW (no request
// leaves this machine: any host but loopback fails at once), asset bundles, caching, Handheld, Gizmos and the Android Java bridge (records calls).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class GUIContent
	{
		public string text; public Texture image; public string tooltip;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}
	public partial class GUIStyleState { public Color textColor; public Texture2D background; }
	public partial class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; } }
	public partial class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; name = other.name; normal.background = other.normal.background; normal.textColor = other.normal.textColor; } }
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText, stretchWidth, stretchHeight;
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset();
		public float fixedWidth, fixedHeight;
		public static GUIStyle none { get { return new GUIStyle(); } }
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content?.text?.Length ?? 0) * 8, 16); }
		public float CalcHeight(GUIContent content, float width) { return 16; }
	}
	public partial class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle(), toggle = new GUIStyle();
	}
	public sealed partial class GUILayoutOption { }

	public static partial class GUI
	{
		/// <summary>The captions of the buttons that the next OnGUI pass reports as clicked (set by a test).</summary>
		public static readonly HashSet<string> ClickedButtons = new HashSet<string>();
		/// <summary>The texts shown by labels and buttons in the last OnGUI passes.</summary>
		public static readonly List<string> Shown = new List<string>();
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;
		public static bool enabled = true, changed;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		public delegate void WindowFunction(int id);
		static bool Button(string text) { Shown.Add(text); return text != null && ClickedButtons.Remove(text); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
		public static void Label(Rect position, string text) { Shown.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Shown.Add(text); }
		public static void Label(Rect position, GUIContent content) { Shown.Add(content?.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Shown.Add(content?.text); }
		public static void Box(Rect position, string text) { Shown.Add(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Shown.Add(text); }
		public static void Box(Rect position, GUIContent content) { Shown.Add(content?.text); }
		public static bool Button(Rect position, string text) { return Button(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(text); }
		public static bool Button(Rect position, GUIContent content) { return Button(content?.text); }
		public static bool Button(Rect position, Texture image) { return Button(image?.name); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(image?.name); }
		public static string TextField(Rect position, string text) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { func(id); return clientRect; }
		public static void DragWindow() { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static partial class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool e) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Label(default(Rect), content); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(default(Rect), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(default(Rect), text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Button(default(Rect), image); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Button(default(Rect), content); }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public static partial class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public static partial class Handheld
	{
		public static readonly List<string> PlayedMovies = new List<string>();
		public static bool PlayFullScreenMovie(string path) { PlayedMovies.Add(path); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return PlayFullScreenMovie(path); }
		public static void Vibrate() { }
	}

	public partial class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public void Unload(bool unloadAllLoadedObjects) { }
		public Object LoadAsset(string name) { return null; }
		public T LoadAsset<T>(string name) where T : Object { return null; }
		public string[] GetAllScenePaths() { return new string[0]; }
	}

	public static partial class Caching
	{
		public static long maximumAvailableDiskSpace = 4L * 1024 * 1024 * 1024;
		public static long spaceOccupied;
		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool CleanCache() { return true; }
		public static bool ClearCache() { return true; }
	}

	public sealed partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")))); } }
	}

	/// <summary>HTTP only to this machine (loopback); every other host fails at once with a connection error.</summary>
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] _bytes = new byte[0];
		string _error;
		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		/// <summary>Host names that lead to a server on this machine, as entries of a hosts file would: name → loopback base address.</summary>
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri named) && Hosts.TryGetValue(named.Host, out string local)) url = local.TrimEnd('/') + named.PathAndQuery;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || string.IsNullOrEmpty(uri.Host) || !(uri.IsLoopback))
			{
				_error = "Couldn't connect to host";
				return;
			}
			var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null) req.Content = new ByteArrayContent(postData);
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage resp = await client.SendAsync(req);
					_bytes = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e) { _error = e.Message; }
			});
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
		public bool isDone { get { return task == null || task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0.5f; } }
		public float uploadProgress { get { return progress; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? _bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(4, 4); return t; } }
		public AssetBundle assetBundle { get { return error == null && isDone ? new AssetBundle() : null; } }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
		/// <summary>Waits (really) for the answer: for tests and the host.</summary>
		public void WaitForCompletion() { task?.Wait(); }
	}

	public sealed partial class Ping
	{
		public Ping(string address) { ip = address; isDone = true; time = -1; }
		public string ip { get; private set; }
		public bool isDone { get; private set; }
		public int time { get; private set; }
	}

	public static partial class Cursor { public static bool visible = true; }

	/// <summary>Records each Java call the game makes; returns defaults.</summary>
	public partial class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		public string ClassName { get; private set; }
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; Calls.Add("new " + className); }
		public void Call(string methodName, params object[] args) { Calls.Add(ClassName + "." + methodName); }
		public T Call<T>(string methodName, params object[] args) { Calls.Add(ClassName + "." + methodName); return Default<T>(); }
		public void CallStatic(string methodName, params object[] args) { Calls.Add(ClassName + "." + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { Calls.Add(ClassName + "." + methodName); return Default<T>(); }
		public T Get<T>(string fieldName) { return Default<T>(); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) { Calls.Add(ClassName + "." + fieldName); return Default<T>(); }
		public void SetStatic<T>(string fieldName, T val) { }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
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
	public partial class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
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
