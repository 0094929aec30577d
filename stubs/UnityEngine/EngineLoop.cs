// Stand-in for the Unity player's frame loop: the driver that the host and the tests call (Step), Unity messages,
// coroutines, Invoke, destroys, scene loads, focus and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<PendingLoad> loads = new List<PendingLoad>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<string> sceneNames = new List<string>();

		/// <summary>Exceptions thrown by the game's code inside Unity messages, coroutines and Invoke (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static string ActiveSceneName { get; private set; } = "";
		public static int ActiveSceneIndex { get; private set; } = -1;
		public static bool QuitRequested { get; private set; }

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; }
		class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

		internal static void AddToScene(GameObject go) { if (!objects.Contains(go)) objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }

		/// <summary>Finds a type by its full or short name in every loaded assembly.</summary>
		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				Type t = types.FirstOrDefault(x => x.Name == name);
				if (t != null) return t;
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}

		static object Call(Object target, MethodInfo m, object arg, bool hasArg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg || arg != null ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, m.Name);
				return result;
			}
			catch (TargetInvocationException e) { ReportError(e.InnerException); }
			catch (ArgumentException e) { ReportError(e); }
			return null;
		}

		internal static void ReportError(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		/// <summary>Sends an engine message (Awake, Start, Update, ...) if the object's class has it.</summary>
		internal static void SendUnity(Object target, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m != null && (m.GetParameters().Length == 0 || hasArg)) Call(target, m, arg, hasArg);
		}

		/// <summary>SendMessage: true when the component has the method.</summary>
		internal static bool Send(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			Call(target, m, arg, arg != null);
			return true;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) yield return mb;
			}
		}

		static void Broadcast(string message, object arg = null, bool hasArg = false)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (!mb.destroyed && mb.isActiveAndEnabled) SendUnity(mb, message, arg, hasArg);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
			{
				if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				SendUnity(mb, "Start");
			}
		}

		/// <summary>Runs one frame of dt seconds (unscaled).</summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			ProcessLoads();
			RunStarts();
			if (Time.timeScale > 0f)
			{
				Physics2D.Simulate();
				Broadcast("FixedUpdate");
			}
			Input.DispatchMouse();
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			RunCoroutines(true);
			RunDestroys();
			Input.EndFrame();
			Time.frameCount++;
		}

		/// <summary>Runs frames of dt seconds until the given time has passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		// ---------- coroutines ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, object routine)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (c == routine || c.root == routine)).ToArray()) co.done = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)).ToArray()) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			co.wait = null;
			co.resumeAt = -1f;
			co.resumeAtRealtime = -1f;
			co.endOfFrame = false;
			co.startFrame = Time.frameCount;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { ReportError(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else co.wait = y;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.endOfFrame) return endOfFrame;
			if (endOfFrame || co.startFrame == Time.frameCount && co.wait == null && co.resumeAt < 0 && co.resumeAtRealtime < 0) return false;
			if (co.resumeAt >= 0) return Time.time >= co.resumeAt - 1e-5f;
			if (co.resumeAtRealtime >= 0) return Time.realtimeSinceStartup >= co.resumeAtRealtime - 1e-5f;
			switch (co.wait)
			{
				case null: return true;
				case Coroutine other: return other.done;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner == null || co.owner.destroyed || co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------- Invoke ----------
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.OrderBy(i => i.at).ToArray())
			{
				if (!invokes.Contains(e) || Time.time < e.at - 1e-5f) continue;
				if (e.owner == null || e.owner.destroyed) { invokes.Remove(e); continue; }
				if (e.repeat > 0) e.at += e.repeat; else invokes.Remove(e);
				MethodInfo m = FindMethod(e.owner.GetType(), e.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.owner, m, null, false);
			}
		}

		// ---------- Destroy ----------
		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
			{
				if (Time.time < d.Value - 1e-5f) continue;
				destroys.Remove(d);
				if (!d.Key.destroyed) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				go.transform.ForEachInHierarchy(all.Add);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; SendUnity(c, "OnDisable"); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						DestroyComponent(c);
				foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
				Transform p = go.transform.parentInternal;
				if (p != null) p.children.Remove(go.transform);
			}
			else if (obj is Transform) { DestroyNow(((Transform)obj).gameObject); }
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; SendUnity(c, "OnDisable"); }
				DestroyComponent(c);
				c.gameObject?.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awakened) SendUnity(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(mb, null); CancelInvoke(mb, null); }
		}

		// ---------- scenes ----------
		internal static AsyncOperation LoadScene(string name, bool additive)
		{
			var op = new AsyncOperation();
			loads.Add(new PendingLoad { name = name, additive = additive, op = op });
			return op;
		}

		internal static string SceneNameAt(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : "Scene" + index; }
		internal static int SceneIndexOf(string name)
		{
			int i = sceneNames.IndexOf(name);
			if (i < 0) { sceneNames.Add(name); i = sceneNames.Count - 1; }
			return i;
		}

		static void ProcessLoads()
		{
			foreach (PendingLoad l in loads.ToArray())
			{
				if (!l.op.allowSceneActivation) { l.op.progressInternal = 0.9f; continue; }
				loads.Remove(l);
				if (!l.additive)
				{
					foreach (GameObject g in objects.ToArray())
						if (!g.destroyed && !g.isAsset && g.transform.parent == null && !g.dontDestroyOnLoad) DestroyNow(g);
					ActiveSceneName = l.name;
					ActiveSceneIndex = SceneIndexOf(l.name);
				}
				Debug.Log("Scene loaded: " + l.name + (l.additive ? " (additive)" : ""));
				l.op.progressInternal = 1f;
				l.op.isDoneInternal = true;
				SceneManagement.SceneManager.RaiseLoaded(l.name, l.additive);
				if (!l.additive) Broadcast("OnLevelWasLoaded", ActiveSceneIndex, true);
			}
		}

		// ---------- application ----------
		/// <summary>The player gets or loses the focus (going to the background): OnApplicationFocus and OnApplicationPause.</summary>
		public static void SetFocus(bool focus)
		{
			Broadcast("OnApplicationFocus", focus, true);
			Broadcast("OnApplicationPause", !focus, true);
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Back to a fresh player: every object destroyed, loops emptied, assets forgotten, the engine's settings and the
		/// plug-in SDKs as a new run has them (FreshStart). What lives outside the app stays (ResetWorld).
		/// keepSavedData false also deletes the saved PlayerPrefs (a new install); true reads them back (a second start).
		/// </summary>
		public static void Reset(bool keepSavedData = false)
		{
			// Objects go as at quit: OnDisable and OnDestroy run, so the game's static registries let go of them.
			// Objects that OnDestroy makes (a lazily made singleton) go too, or they would outlive the reset.
			for (int pass = 0; pass < 10 && objects.Any(g => !g.destroyed); pass++)
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed) DestroyNow(g.transform.root.gameObject);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			loads.Clear();
			Errors.Clear();
			sceneNames.Clear();
			ActiveSceneName = "";
			ActiveSceneIndex = -1;
			QuitRequested = false;
			Time.ResetClock();
			FreshStart(keepSavedData);
			Random.InitState(0);
			Input.ResetState();
			Resources.ResetAssets();
			SceneManagement.SceneManager.ResetEvents();
			PlayerPrefs.Reload(keepSavedData);
		}
	}

	public partial class YieldInstruction { }

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt = -1f, resumeAtRealtime = -1f;
		internal bool endOfFrame, done;
		internal int startFrame;
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public partial class AsyncOperation : YieldInstruction
	{
		internal bool isDoneInternal;
		internal float progressInternal;
		public bool isDone { get { return isDoneInternal; } }
		public float progress { get { return progressInternal; } }
		public bool allowSceneActivation = true;
	}
}
