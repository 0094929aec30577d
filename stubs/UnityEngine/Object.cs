// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { HideInHierarchy = 1, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public partial class Object
	{
		static int _nextId = 1;
		readonly int _id = _nextId++;
		internal bool destroyed;
		string _name = "";
		public HideFlags hideFlags;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			T clone = (T)Cloner.Clone(original, null);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null) t.SetParent(parent, worldPositionStays);
			return clone;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T clone = (T)Cloner.Clone(original, null);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null)
			{
				if (parent != null) t.SetParent(parent, false);
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	/// <summary>Copies objects as Instantiate does: serialized fields, with references inside the copied hierarchy pointed at the copies.</summary>
	internal static class Cloner
	{
		public static Object Clone(Object original, Dictionary<Object, Object> map)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			map = map ?? new Dictionary<Object, Object>();
			GameObject rootGo = original as GameObject ?? (original as Component)?.gameObject;
			if (rootGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var created = new List<GameObject>();
			GameObject rootCopy = CloneShell(rootGo, map, created);
			foreach (var pair in map.ToList())
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			rootCopy.name = rootGo.name + "(Clone)";
			foreach (GameObject g in created) EngineLoop.AddToScene(g);
			foreach (GameObject g in created) g.RefreshActivation(false);
			return map[original];
		}

		static GameObject CloneShell(GameObject src, Dictionary<Object, Object> map, List<GameObject> created)
		{
			var go = new GameObject(src.name, false);
			created.Add(go);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfInternal = src.activeSelf;
			Transform st = src.transform;
			Transform t = go.transform;
			if (st.GetType() != typeof(Transform))
			{
				go.components.Remove(t);
				t = (Transform)Activator.CreateInstance(st.GetType(), true);
				t.gameObject = go;
				go.components.Insert(0, t);
				go.transformInternal = t;
			}
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CloneShell(child.gameObject, map, created);
				cc.transform.parentInternal = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) return true;
			return false;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		/// <summary>As Unity's serializer leaves them: serialized arrays, lists and strings never null, serializable classes made.</summary>
		internal static void InitSerialized(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null || f.DeclaringType == typeof(Object)) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (!t.IsValueType && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
					&& t.GetCustomAttribute<SerializableAttribute>() != null && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					object value = Activator.CreateInstance(t, true);
					f.SetValue(target, value);
					InitSerialized(value, depth + 1);
				}
			}
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Object)) continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 7) return v;
			if (v is Array arr)
			{
				var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (t.IsValueType) return v;
			if (t.GetCustomAttribute<SerializableAttribute>() != null && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}

	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformInternal;
		internal bool activeSelfInternal = true;
		internal bool dontDestroyOnLoad;
		internal bool isAsset;
		public int layer;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			transformInternal = new Transform();
			transformInternal.gameObject = this;
			this.components.Add(transformInternal);
			if (addToScene) EngineLoop.AddToScene(this);
		}

		public Transform transform { get { return transformInternal; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
		public bool CompareTag(string t) { return _tag == t; }
		public bool activeSelf { get { return activeSelfInternal; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transformInternal; t != null; t = t.parent)
					if (!t.gameObject.activeSelfInternal) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfInternal == value) return;
			bool was = activeInHierarchy;
			activeSelfInternal = value;
			if (activeInHierarchy != was) transformInternal.ForEachInHierarchy(g => g.RefreshActivation(was));
		}

		/// <summary>Runs Awake/OnEnable or OnDisable on this object's components after its active state in the hierarchy changed.</summary>
		internal void RefreshActivation(bool wasActive)
		{
			if (destroyed) return;
			bool now = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				if (now)
				{
					if (!c.awakened) { c.awakened = true; EngineLoop.SendUnity(c, "Awake"); }
					if (c is Behaviour b && b.enabled && !b.enabledCalled) { b.enabledCalled = true; EngineLoop.SendUnity(c, "OnEnable"); }
				}
				else if (c is Behaviour b && b.enabledCalled)
				{
					b.enabledCalled = false;
					EngineLoop.SendUnity(c, "OnDisable");
					if (c is MonoBehaviour mb) EngineLoop.StopCoroutines(mb, null);
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (transformInternal.GetType() == type) return transformInternal;
				var nt = (Transform)Activator.CreateInstance(type, true);
				nt.gameObject = this;
				nt.CopyFrom(transformInternal);
				components[components.IndexOf(transformInternal)] = nt;
				transformInternal = nt;
				return nt;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Cloner.InitSerialized(c);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				c.awakened = true;
				EngineLoop.SendUnity(c, "Awake");
				if (c is Behaviour b && b.enabled && !c.destroyed) { b.enabledCalled = true; EngineLoop.SendUnity(c, "OnEnable"); }
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			transformInternal.ForEachInHierarchy(g =>
			{
				if (includeInactive || g.activeInHierarchy || g.isAsset && g.activeSelf) list.AddRange(g.GetComponents(type));
			}, !includeInactive);
			return list.ToArray();
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type) { return GetComponentsInParent(type, false).FirstOrDefault(); }
		public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }
		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			for (Transform t = transformInternal; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy || isAsset) list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= EngineLoop.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in EngineLoop.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return EngineLoop.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public partial class Component : Object
	{
		internal GameObject gameObjectInternal;
		internal bool awakened;
		internal bool started;

		public GameObject gameObject { get { return gameObjectInternal; } internal set { gameObjectInternal = value; } }
		public Transform transform { get { return gameObjectInternal?.transform; } }
		public override string name { get { return gameObjectInternal != null ? gameObjectInternal.name : base.name; } set { if (gameObjectInternal != null) gameObjectInternal.name = value; else base.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		// Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public partial class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		internal bool enabledCalled;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject == null || destroyed || !gameObject.activeInHierarchy) return;
				if (value)
				{
					if (!awakened) { awakened = true; EngineLoop.SendUnity(this, "Awake"); }
					if (!enabledCalled) { enabledCalled = true; EngineLoop.SendUnity(this, "OnEnable"); }
				}
				else if (enabledCalled) { enabledCalled = false; EngineLoop.SendUnity(this, "OnDisable"); }
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutine(this, routine); }
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null); }
		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public static void print(object message) { Debug.Log(message); }
	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Cloner.InitSerialized(so);
			EngineLoop.SendUnity(so, "Awake");
			EngineLoop.SendUnity(so, "OnEnable");
			return so;
		}
	}
}
