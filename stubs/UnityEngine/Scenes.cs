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
		public int buildIndex { get { return EngineLoop.SceneIndexOf(_name); } }
		public bool isLoaded { get { return _name != null; } }
		public bool IsValid() { return _name != null; }
		public string path { get { return "Assets/Scenes/" + _name + ".unity"; } }
		public GameObject[] GetRootGameObjects() { return EngineLoop.SceneObjects().Where(g => g.transform.parent == null).ToArray(); }
	}

	public static partial class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;
		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return 100; } }
		public static Scene GetActiveScene() { return new Scene(EngineLoop.ActiveSceneName); }
		public static Scene GetSceneByName(string name) { return new Scene(name); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.LoadScene(sceneName, mode == LoadSceneMode.Additive); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(EngineLoop.SceneNameAt(sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return EngineLoop.LoadScene(sceneName, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(EngineLoop.SceneNameAt(sceneBuildIndex)); }
		public static AsyncOperation UnloadSceneAsync(string sceneName) { sceneUnloaded?.Invoke(new Scene(sceneName)); return new AsyncOperation { isDoneInternal = true, progressInternal = 1f }; }
		internal static void RaiseLoaded(string name, bool additive)
		{
			if (!additive) activeSceneChanged?.Invoke(default(Scene), new Scene(name));
			sceneLoaded?.Invoke(new Scene(name), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
		internal static void ResetEvents() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract partial class UnityEventBase
	{
		public int GetPersistentEventCount() { return 0; }
	}

	[Serializable]
	public partial class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}

	[Serializable]
	public partial class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
	}

	[Serializable]
	public partial class UnityEvent<T0, T1> : UnityEventBase
	{
		readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in calls.ToArray()) c(arg0, arg1); }
	}
}
