// Stand-in for the Unity engine's built-in components and assets: renderers, sprites, textures, audio (knows what plays),
// Animator (records triggers), Animation, particles, camera, colliders and rigidbodies (bounds tests only, no simulation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32, RGB565 = 7, DXT1 = 10, DXT5 = 12 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum ForceMode2D { Force, Impulse }
	public enum ForceMode { Force, Acceleration, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum SpriteMeshType { FullRect, Tight }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public partial class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
		public Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public int renderQueue;
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { return props.TryGetValue(n, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string n, float f) { props[n] = f; }
		public float GetFloat(string n) { return props.TryGetValue(n, out object v) ? (float)v : 0f; }
		public void SetInt(string n, int i) { props[n] = (float)i; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		public Texture GetTexture(string n) { return props.TryGetValue(n, out object v) ? (Texture)v : null; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public bool HasProperty(string n) { return true; }
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public partial class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format = TextureFormat.RGBA32;
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
		public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.black, 16).ToArray()); return t; } }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			var r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < pixels.Length; i++) pixels[i] = colors[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47 }; }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Bounds bounds { get { return new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
		}
	}

	public partial class Font : Object { }
	public partial class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
		public void RecalculateBounds() { }
	}
	public partial class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
	public partial class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public AnimationClip this[string name] { get { return overrides.TryGetValue(name, out AnimationClip c) ? c : null; } set { overrides[name] = value; } }
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
		public Material sharedMaterial;
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(b.center, s), new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), b.size.z));
			}
		}
	}
	public partial class MeshRenderer : Renderer { }
	public partial class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh; }
	public partial class SkinnedMeshRenderer : Renderer { }
	public partial class LineRenderer : Renderer
	{
		public int positionCount;
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 p) { points[index] = p; }
		public Vector3 GetPosition(int index) { return points.TryGetValue(index, out Vector3 p) ? p : Vector3.zero; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}
	public partial class TrailRenderer : Renderer { public float time; public void Clear() { } }

	public partial class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public Font font;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}
	public partial class GUIText : Behaviour { public string text = ""; public Color color = Color.white; }

	public partial class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100;
		public int frequency = 44100;
		public int channels = 1;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency }; }
	}

	/// <summary>Plays nothing, but knows what it plays: clip, isPlaying (until the clip's length passes, unless it loops), and every one-shot.</summary>
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public float spatialBlend;
		public float panStereo;
		public int priority = 128;
		public bool ignoreListenerPause;
		public bool bypassEffects;
		public float minDistance = 1f, maxDistance = 500f;
		public float time { get { return playing ? Mathf.Min(Time.time - startedAt, clip != null ? clip.length : 0f) : 0f; } set { startedAt = Time.time - value; } }
		float startedAt;
		bool playing, paused;
		/// <summary>Clips played as one-shots, in order.</summary>
		public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();
		public bool isPlaying { get { return playing && !paused && (loop || clip == null || Time.time - startedAt < clip.length || Time.frameCount == 0); } }
		void Awake() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; paused = false; startedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); startedAt += delay; }
		public void PlayOneShot(AudioClip c) { PlayedOneShots.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayedOneShots.Add(c); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}
	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public partial class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy;
		public AnimationEvent[] events = new AnimationEvent[0];
		public void AddEvent(AnimationEvent e) { events = events.Concat(new[] { e }).ToArray(); }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
	}
	public sealed partial class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public int intParameter;
		public float floatParameter;
		public Object objectReferenceParameter;
	}

	[Serializable]
	public partial struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public partial class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int i] { get { return keys[i]; } }
		public int AddKey(float time, float value) { keys = keys.Concat(new[] { new Keyframe(time, value) }).OrderBy(k => k.time).ToArray(); return Array.FindIndex(keys, k => k.time == time); }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					float u = (t - a.time) / Mathf.Max(1e-6f, b.time - a.time);
					return Mathf.Lerp(a.value, b.value, u);
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return Linear(t0, v0, t1, v1); }
	}

	public partial struct AnimatorStateInfo
	{
		internal int hash;
		internal float norm;
		internal float len;
		public bool IsName(string name) { return Animator.StringToHash(name) == hash || name.EndsWith("." + Animator.nameOf(hash)); }
		public int shortNameHash { get { return hash; } }
		public int nameHash { get { return hash; } }
		public int fullPathHash { get { return hash; } }
		public float normalizedTime { get { return norm; } }
		public float length { get { return len; } }
		public bool loop { get { return false; } }
		public bool IsTag(string tag) { return tagHashInternal != 0 && Animator.StringToHash(tag) == tagHashInternal; }
	}
	public partial struct AnimatorTransitionInfo
	{
		public int nameHash { get { return 0; } }
		public float normalizedTime { get { return 0f; } }
		public bool IsName(string name) { return false; }
	}
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
	public partial class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; public int nameHash { get { return Animator.StringToHash(name); } } }
	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	/// <summary>Records what it is told: triggers, bools, ints, floats and the state played.</summary>
	public partial class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal static string nameOf(int hash) { return names.TryGetValue(hash, out string n) ? n : ""; }
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name ?? "") h = (h ^ c) * 16777619;
				names[h] = name;
				return h;
			}
		}
		readonly Dictionary<int, object> values = new Dictionary<int, object>();
		/// <summary>Every trigger set, by name, in order.</summary>
		public readonly List<string> Triggers = new List<string>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		public AnimatorCullingMode cullingMode;
		public AnimatorUpdateMode updateMode;
		int stateHash;
		float stateStart;
		public AnimatorControllerParameter[] parameters { get { return parameterNames.Select(n => new AnimatorControllerParameter { name = n.Value, type = n.Key }).ToArray(); } }
		readonly List<KeyValuePair<AnimatorControllerParameterType, string>> parameterNames = new List<KeyValuePair<AnimatorControllerParameterType, string>>();
		public int parameterCount { get { return parameterNames.Count; } }
		public bool isInitialized { get { return true; } }
		public int layerCount { get { return 1; } }

		public void SetTrigger(string name) { Triggers.Add(name); values[StringToHash(name)] = true; }
		public void SetTrigger(int id) { Triggers.Add(nameOf(id)); values[id] = true; }
		public void ResetTrigger(string name) { values[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { values[id] = false; }
		public bool GetTrigger(string name) { return GetBool(name); }
		public void SetBool(string name, bool v) { values[StringToHash(name)] = v; }
		public void SetBool(int id, bool v) { values[id] = v; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return values.TryGetValue(id, out object v) && v is bool b && b; }
		public void SetInteger(string name, int v) { values[StringToHash(name)] = v; }
		public void SetInteger(int id, int v) { values[id] = v; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { return values.TryGetValue(id, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float v) { values[StringToHash(name)] = v; }
		public void SetFloat(int id, float v) { values[id] = v; }
		public void SetFloat(string name, float v, float dampTime, float deltaTime) { SetFloat(name, v); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return values.TryGetValue(id, out object v) && v is float f ? f : 0f; }
		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void Play(int stateNameHash) { stateHash = stateNameHash; stateStart = Time.time; }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash); }
		public void CrossFade(string stateName, float duration) { Play(stateName); }
		public void CrossFade(string stateName, float duration, int layer) { Play(stateName); }
		public void Rebind() { }
		public void Update(float deltaTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { hash = stateHash, norm = Time.time - stateStart, len = 1f, tagHashInternal = TagOf(stateHash) }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return new AnimatorTransitionInfo(); }
		public bool IsInTransition(int layer) { return false; }
		public string CurrentState { get { return nameOf(stateHash); } }
	}

	public partial class AnimationState : TrackedReference
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public float normalizedTime { get { return clip != null && clip.length > 0 ? time / clip.length : 0f; } set { time = clip != null ? value * clip.length : 0f; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public bool enabled;
		public float weight = 1f;
		public WrapMode wrapMode;
		public int layer;
	}
	public partial class TrackedReference { }

	/// <summary>The legacy Animation component: plays clips by name for their length.</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public AnimationClip[] clips = new AnimationClip[0];
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playingName;
		float playStart;

		Dictionary<string, AnimationState> States
		{
			get
			{
				foreach (AnimationClip c in clips.Concat(new[] { clip }).Where(c => c != null))
					if (!states.ContainsKey(c.name)) states[c.name] = new AnimationState { clip = c, name = c.name };
				return states;
			}
		}
		public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }
		public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		public void AddClip(AnimationClip c, string newName) { if (c != null) states[newName] = new AnimationState { clip = c, name = newName }; }
		public void RemoveClip(string name) { states.Remove(name); }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			if (this[name] == null) return false;
			playingName = name;
			playStart = Time.time;
			this[name].time = 0f;
			return true;
		}
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public AnimationState PlayQueued(string name, QueueMode queue) { Play(name); return this[name]; }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
		public void Stop() { playingName = null; }
		public void Stop(string name) { if (playingName == name) playingName = null; }
		public void Rewind() { playStart = Time.time; }
		public void Rewind(string name) { Rewind(); }
		public void Sample() { }
		public bool isPlaying { get { return playingName != null && this[playingName] != null && (this[playingName].wrapMode == WrapMode.Loop || Time.time - playStart < this[playingName].length); } }
		public bool IsPlaying(string name) { return playingName == name && isPlaying; }
	}

	public partial class ParticleSystem : Component
	{
		bool playing;
		public int Emitted { get; private set; }
		public float duration = 1f;
		public float startSize = 1f;
		public float startLifetime = 1f;
		public float startSpeed = 1f;
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		public float emissionRate = 10f;
		public bool loop;
		public bool playOnAwake = true;
		public int maxParticles = 1000;
		public float time;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get; private set; }
		public int particleCount { get { return Emitted; } }
		public void Play() { playing = true; isPaused = false; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { isPaused = true; }
		public void Pause(bool withChildren) { Pause(); }
		public void Clear() { Emitted = 0; }
		public void Clear(bool withChildren) { Clear(); }
		public void Emit(int count) { Emitted += count; }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool withChildren) { return playing; }
		public void Simulate(float t) { }
		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public MainModule main { get { return new MainModule { ps = this }; } }
		public partial struct EmissionModule { internal ParticleSystem ps; public bool enabled { get { return ps.playing; } set { } } }
		public partial struct MainModule { internal ParticleSystem ps; public float duration { get { return ps.duration; } } public bool loop { get { return ps.loop; } set { ps.loop = value; } } }
	}
	public partial class ParticleSystemRenderer : Renderer { }

	public partial class Light : Behaviour { public Color color = Color.white; public float intensity = 1f; }
	public partial class CanvasGroup : Component { public float alpha = 1f; public bool interactable = true; public bool blocksRaycasts = true; }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>An orthographic (or plain perspective) camera mapping Screen pixels to the world plane of its position.</summary>
	public partial class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				Camera found = null;
				foreach (GameObject go in EngineLoop.SceneObjects())
					if (go.activeInHierarchy && go.CompareTag("MainCamera") && (found = go.GetComponent<Camera>()) != null && found.enabled) return found;
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(p); return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward); }
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
		public void Render() { }
	}
	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active;
		public bool Create() { return true; }
		public void Release() { }
	}

	// ---------- physics: bounds tests only ----------
	public partial class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Vector3 center;
		public virtual Bounds bounds { get { return new Bounds(transform.position + center, transform.lossyScale); } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { collider = this, point = transform.position };
			return enabled && bounds.IntersectRay(ray);
		}
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public partial class SphereCollider : Collider { public float radius = 0.5f; public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f * transform.lossyScale.x); } } }
	public partial class MeshCollider : Collider { }
	public partial class CapsuleCollider : Collider { public float radius = 0.5f, height = 2f; }

	public partial class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		public virtual Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, s), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0)); } }
		public virtual bool OverlapPoint(Vector2 point) { Bounds b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
		public bool IsTouching(Collider2D other) { return Physics2D.Overlap(this, other); }
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, s), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0)); } }
	}
	public partial class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, s), new Vector3(WorldRadius * 2f, WorldRadius * 2f, 0)); } }
		public override bool OverlapPoint(Vector2 point) { return ((Vector2)bounds.center - point).magnitude <= WorldRadius; }
	}
	public partial class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		public int pathCount = 1;
		public override Bounds bounds
		{
			get
			{
				if (points.Length == 0) return base.bounds;
				var b = new Bounds(transform.TransformPoint(points[0] + offset), Vector3.zero);
				foreach (Vector2 p in points) b.Encapsulate(transform.TransformPoint(p + offset));
				return b;
			}
		}
	}
	public partial class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }

	public partial class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f, drag, angularDrag;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void AddForce(Vector3 f) { velocity += f / mass * Time.fixedDeltaTime; }
		public void AddForce(Vector3 f, ForceMode mode) { velocity += mode == ForceMode.Impulse ? f / mass : f / mass * Time.fixedDeltaTime; }
		public void AddTorque(Vector3 t) { }
		public void Sleep() { }
		public void WakeUp() { }
	}
	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public RigidbodyType2D bodyType;
		public float gravityScale = 1f, mass = 1f, drag, angularDrag;
		public bool simulated = true;
		public bool fixedAngle, freezeRotation;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
		public void MoveRotation(float angle) { rotation = angle; }
		public void AddForce(Vector2 f) { velocity += f / mass * Time.fixedDeltaTime; }
		public void AddForce(Vector2 f, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? f / mass : f / mass * Time.fixedDeltaTime; }
		public void AddTorque(float t) { }
		public void Sleep() { }
		public void WakeUp() { }
		public bool IsSleeping() { return false; }
	}

	public partial struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider?.transform; } }
		public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
	}
	public partial struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public float fraction { get; set; }
		public Transform transform { get { return collider?.transform; } }
		public Rigidbody2D rigidbody { get { return collider?.attachedRigidbody; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static partial class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static IEnumerable<Collider> Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			foreach (Collider c in Colliders().OrderBy(c => c.bounds.center.z))
				if (c.bounds.IntersectRay(ray)) { hit = new RaycastHit { collider = c, point = c.bounds.ClosestPoint(ray.origin), distance = Vector3.Distance(ray.origin, c.bounds.center) }; return true; }
			hit = default(RaycastHit);
			return false;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction), out RaycastHit _); }
		public static RaycastHit[] RaycastAll(Ray ray) { return Colliders().Where(c => c.bounds.IntersectRay(ray)).Select(c => new RaycastHit { collider = c, point = c.bounds.center }).ToArray(); }
		public static Collider[] OverlapSphere(Vector3 p, float r) { return Colliders().Where(c => (c.bounds.ClosestPoint(p) - p).magnitude <= r).ToArray(); }
	}

	/// <summary>2D queries by bounds; once a frame it sends OnTriggerEnter2D/Stay2D/Exit2D between overlapping trigger colliders where one side has a Rigidbody2D.</summary>
	public static partial class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public static bool queriesHitTriggers = true;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static IEnumerable<Collider2D> Colliders() { return Object.FindObjectsOfType<Collider2D>(); }

		internal static bool Overlap(Collider2D a, Collider2D b)
		{
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x <= y.max.x && x.max.x >= y.min.x && x.min.y <= y.max.y && x.max.y >= y.min.y;
		}

		/// <summary>The object under a screen point, for OnMouse* messages: 2D colliders first (nearest z), then 3D ones.</summary>
		internal static GameObject PickObject(Vector3 screen)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 w = cam.ScreenToWorldPoint(screen);
			Collider2D c2 = Colliders().Where(c => c.OverlapPoint(w)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			if (c2 != null) return c2.gameObject;
			return Physics.Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit) ? hit.collider.gameObject : null;
		}

		public static void Simulate()
		{
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Move(Time.deltaTime);
			// Sweep and prune along x: colliders sorted by their left edge, each checked only against those that start before it ends.
			var all = Colliders().Select(c => new { c, b = c.bounds, trigger = c.isTrigger, body = c.attachedRigidbody != null }).OrderBy(x => x.b.min.x).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length && all[j].b.min.x <= all[i].b.max.x; j++)
				{
					var x = all[i]; var y = all[j];
					if (!(x.trigger || y.trigger) || !(x.body || y.body) || x.b.min.y > y.b.max.y || x.b.max.y < y.b.min.y) continue;
					var pair = x.c.GetInstanceID() < y.c.GetInstanceID() ? (x.c, y.c) : (y.c, x.c);
					now.Add(pair);
				}
			foreach (var pair in now)
			{
				Collider2D a = pair.Item1, b = pair.Item2;
				if (!a || !b || !a.isActiveAndEnabled || !b.isActiveAndEnabled) continue;
				string msg = touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Send2D(a, msg, b);
				Send2D(b, msg, a);
			}
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2)
				{
					Send2D(pair.Item1, "OnTriggerExit2D", pair.Item2);
					Send2D(pair.Item2, "OnTriggerExit2D", pair.Item1);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		public static Collider2D OverlapPoint(Vector2 point) { return Colliders().FirstOrDefault(c => c.OverlapPoint(point)); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapPoint(point); }
		public static Collider2D[] OverlapPointAll(Vector2 point) { return Colliders().Where(c => c.OverlapPoint(point)).ToArray(); }
		public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircleAll(point, radius).FirstOrDefault(); }
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return Colliders().Where(c => ((Vector2)c.bounds.ClosestPoint(point) - point).magnitude <= radius).ToArray(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return RaycastAll(origin, direction, distance).FirstOrDefault(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Raycast(origin, direction, distance); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			var ray = new Ray(new Vector3(origin.x, origin.y, 0), new Vector3(direction.x, direction.y, 0));
			return Colliders().Select(c => new { c, b = new Bounds(new Vector3(c.bounds.center.x, c.bounds.center.y, 0), new Vector3(c.bounds.size.x, c.bounds.size.y, 1)) })
				.Where(x => direction.sqrMagnitude < 1e-8f ? x.c.OverlapPoint(origin) : x.b.IntersectRay(ray))
				.Select(x => new RaycastHit2D { collider = x.c, point = x.b.ClosestPoint(origin), distance = Vector2.Distance(origin, x.b.center) })
				.Where(h => h.distance <= distance || direction.sqrMagnitude < 1e-8f)
				.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) { return RaycastAll(origin, direction, distance); }
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Raycast(start, end - start, (end - start).magnitude); }
		public static RaycastHit2D GetRayIntersection(Ray ray) { return Raycast(ray.origin, Vector2.zero); }
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) { return RaycastAll(ray.origin, Vector2.zero); }
	}
}
