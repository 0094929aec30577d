// Stand-in for the Unity engine's built-in components and assets: renderers, sprites, textures, audio (knows what plays),
// Animator (records triggers; states have the tags given them), Animation, particles, camera, and physics: colliders, rigidbodies,
// joints and 3D contact data (bounds tests, 2D triggers, 2D bodies moved by their velocity; no gravity, no collisions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }
	public enum TextureFormat { RGBA32 = 4 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum ForceMode2D { Impulse = 1 }

	public partial class Shader : Object { }

	public partial class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { return props.TryGetValue(n, out object v) ? (Color)v : Color.white; }
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
	}

	public partial class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < pixels.Length; i++) pixels[i] = colors[i]; }
		public void Apply() { }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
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
	public partial class Mesh : Object { }
	public partial class RuntimeAnimatorController : Object { }

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
		public Material sharedMaterial;
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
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

	public partial class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public partial class AudioClip : Object
	{
		public float length = 1f;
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
		float startedAt;
		bool playing, paused;
		/// <summary>Clips played as one-shots, in order.</summary>
		public readonly List<AudioClip> PlayedOneShots = new List<AudioClip>();
		public bool isPlaying { get { return playing && !paused && (loop || clip == null || Time.time - startedAt < clip.length || Time.frameCount == 0); } }
		void Awake() { if (playOnAwake && clip != null) Play(); }
		public void Play() { playing = true; paused = false; startedAt = Time.time; }
		public void PlayOneShot(AudioClip c) { PlayedOneShots.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayedOneShots.Add(c); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { paused = true; }
	}

	public partial class AnimationClip : Object
	{
		public float length = 1f;
	}

	public partial struct AnimatorStateInfo
	{
		internal int tagHashInternal;
		public int tagHash { get { return tagHashInternal; } }
		public bool IsTag(string tag) { return tagHashInternal != 0 && Animator.StringToHash(tag) == tagHashInternal; }
	}
	/// <summary>The stand-in has no transitions (IsInTransition is false), so no transition has a user name.</summary>
	public partial struct AnimatorTransitionInfo
	{
		public int userNameHash { get { return 0; } }
		public bool IsUserName(string name) { return false; }
	}

	/// <summary>Records what it is told: the triggers and the state played.</summary>
	public partial class Animator : Behaviour
	{
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name ?? "") h = (h ^ c) * 16777619;
				return h;
			}
		}
		/// <summary>Every trigger set, by name, in order.</summary>
		public readonly List<string> Triggers = new List<string>();
		public float speed = 1f;
		int stateHash;
		readonly Dictionary<int, int> stateTags = new Dictionary<int, int>();
		/// <summary>Gives a state its tag, as the controller asset does.</summary>
		public void SetStateTag(string stateName, string tag) { stateTags[StringToHash(stateName)] = StringToHash(tag); }
		internal int TagOf(int state) { return stateTags.TryGetValue(state, out int t) ? t : 0; }

		public void SetTrigger(string name) { Triggers.Add(name); }
		public void ResetTrigger(string name) { }
		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(int stateNameHash) { stateHash = stateNameHash; }
		public void Update(float deltaTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { tagHashInternal = TagOf(stateHash) }; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return new AnimatorTransitionInfo(); }
		public bool IsInTransition(int layer) { return false; }
	}

	public partial class AnimationState : TrackedReference
	{
		public AnimationClip clip;
	}
	public partial class TrackedReference { }

	/// <summary>The legacy Animation component: its clips by name; Play answers whether the clip is there.</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		Dictionary<string, AnimationState> States
		{
			get
			{
				foreach (AnimationClip c in clips.Concat(new[] { clip }).Where(c => c != null))
					if (!states.ContainsKey(c.name)) states[c.name] = new AnimationState { clip = c };
				return states;
			}
		}
		public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }
		public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		public void AddClip(AnimationClip c, string newName) { if (c != null) states[newName] = new AnimationState { clip = c }; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode) { return this[name] != null; }
		public void Rewind() { }
	}

	public partial class ParticleSystem : Component
	{
		public int Emitted { get; private set; }
		public float duration = 1f;
		public float startSize = 1f;
		public float playbackSpeed = 1f;
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void Emit(int count) { Emitted += count; }
	}

	public partial class CanvasGroup : Component { public bool blocksRaycasts = true; }

	/// <summary>An orthographic (or plain perspective) camera mapping Screen pixels to the world plane of its position.</summary>
	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }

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
		public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(p); return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward); }
	}

	// ---------- physics: bounds tests, 2D triggers and 2D bodies moved by their velocity ----------
	public partial class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Vector3 center;
		public virtual Bounds bounds { get { return new Bounds(transform.position + center, transform.lossyScale); } }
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

	public partial class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		public virtual Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, s), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0)); } }
		public virtual bool OverlapPoint(Vector2 point) { Bounds b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + (Vector3)Vector2.Scale(offset, s), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0)); } }
	}

	public partial class Rigidbody : Component
	{
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
	}
	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public bool simulated = true;
		public void AddForce(Vector2 f) { velocity += f / mass * Time.fixedDeltaTime; }
		public void AddForce(Vector2 f, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? f / mass : f / mass * Time.fixedDeltaTime; }
		/// <summary>One physics step: a simulated, non-kinematic body moves by its velocity.</summary>
		internal void Move(float dt)
		{
			if (simulated && !isKinematic && velocity != Vector2.zero)
				transform.position += (Vector3)(velocity * dt);
		}
	}

	/// <summary>A 3D joint: the anchor on the connected body; the stand-in simulates no joints.</summary>
	public partial class Joint : Component
	{
		public Vector3 connectedAnchor;
	}

	public partial struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public partial struct ContactPoint
	{
		public Vector3 normal;
	}

	/// <summary>
	/// What OnCollisionEnter receives. The stand-in simulates no 3D physics, so a test (as the physics engine would)
	/// builds one and sends it with SendMessage.
	/// </summary>
	public partial class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public ContactPoint[] contacts { get; private set; }

		/// <summary>A contact with the other collider at the given contact points.</summary>
		public Collision(Collider other, params ContactPoint[] contacts) { collider = other; this.contacts = contacts; }
	}

	public static partial class Physics
	{
		static IEnumerable<Collider> Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			foreach (Collider c in Colliders().OrderBy(c => c.bounds.center.z))
				if (c.bounds.IntersectRay(ray)) { hit = new RaycastHit { collider = c, point = c.bounds.ClosestPoint(ray.origin) }; return true; }
			hit = default(RaycastHit);
			return false;
		}
	}

	/// <summary>
	/// 2D physics by bounds: once a frame the bodies move by their velocity, then it sends OnTriggerEnter2D/Stay2D/Exit2D between
	/// overlapping trigger colliders where one side has a Rigidbody2D.
	/// </summary>
	public static partial class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static IEnumerable<Collider2D> Colliders() { return Object.FindObjectsOfType<Collider2D>(); }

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

		/// <summary>A trigger message goes to the collider's object and, for a child collider of a body, to the body's object too.</summary>
		static void Send2D(Collider2D self, string message, Collider2D other)
		{
			self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
