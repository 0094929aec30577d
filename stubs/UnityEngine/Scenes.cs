// Stand-in for the Unity engine's UnityEngine.SceneManagement and UnityEngine.Events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public partial struct Scene
	{
		readonly string _name;
		internal Scene(string name) { _name = name; }
		public string name { get { return _name; } }
		public GameObject[] GetRootGameObjects() { return EngineLoop.SceneObjects().Where(g => g.transform.parent == null).ToArray(); }
	}

	public static partial class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene, Scene> activeSceneChanged;
		public static Scene GetActiveScene() { return new Scene(EngineLoop.ActiveSceneName); }
		internal static void RaiseLoaded(string name, bool additive)
		{
			if (!additive) activeSceneChanged?.Invoke(default(Scene), new Scene(name));
			sceneLoaded?.Invoke(new Scene(name), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
		internal static void ResetEvents() { sceneLoaded = null; activeSceneChanged = null; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract partial class UnityEventBase { }

	[Serializable]
	public partial class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}
}
