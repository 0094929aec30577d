using System;
using System.Linq;
using Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Scene building shared by the Masha mini-game tests (the scenes are not written: a test builds their objects).</summary>
	static class MashaScene
	{
		/// <summary>A scene object at its local place under the parent, with the given components.</summary>
		public static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float z = 0, params Type[] components)
		{
			var g = new GameObject(name);
			g.AddComponent<RectTransform>();
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = new Vector3(x, y, z);
			foreach (Type t in components) g.AddComponent(t);
			return g;
		}

		public static T Panel<T>(string name, Transform parent) where T : Component { return Node(name, parent).AddComponent<T>(); }
		public static Button NewButton(string name, Transform parent) { return Node(name, parent).AddComponent<Button>(); }
		public static Text NewText(string name, Transform parent) { return Node(name, parent).AddComponent<Text>(); }
		public static void Tap(Button b) { b.OnPointerClick(new PointerEventData(null)); }

		/// <summary>A prefab registered under its path, with sized children named as the code looks them up.</summary>
		public static Transform Prefab(string path, params string[] children)
		{
			GameObject g = Node(path, null);
			foreach (string c in children) ((RectTransform)Node(c, g.transform).transform).sizeDelta = new Vector2(60, 100);
			Resources.Register(path, g);
			return g.transform;
		}

		public static Camera MainCamera(Transform parent)
		{
			var cam = Node("Main Camera", parent, 640, 360).AddComponent<Camera>();
			cam.gameObject.tag = "MainCamera";
			cam.orthographicSize = 360;
			return cam;
		}

		/// <summary>The avatar prefab: a skeleton whose animations last one second.</summary>
		public static GameObject Masha()
		{
			var anims = new[] { "idle1", "idle2", "idle3", "idle4", "funny1", "funny2", "funny3", "funny4", "sad1", "sad2", "sad3", "sad4" };
			string json = "{\"bones\":[{\"name\":\"root\"}],\"animations\":{" + string.Join(",", anims.Select(a => "\"" + a + "\":{\"bones\":{\"root\":{\"rotate\":[{\"time\":0},{\"time\":1}]}}}")) + "}}";
			var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			data.skeletonJSON = new TextAsset(json);
			var g = new GameObject("Masha");
			g.AddComponent<SkeletonAnimation>().skeletonDataAsset = data;
			Resources.Register("Test/Masha", g);
			return g;
		}

		/// <summary>A Spine skeleton whose data holds the named animations.</summary>
		public static SkeletonAnimation Skeleton(GameObject go, params string[] animations)
		{
			var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			data.skeletonJSON = new TextAsset("{\"bones\":[{\"name\":\"root\"}],\"animations\":{" + string.Join(",", animations.Select(a => "\"" + a + "\":{}")) + "}}");
			SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
			skeleton.skeletonDataAsset = data;
			return skeleton;
		}

		/// <summary>The animation name of a Masha animation type: MashaSad2 plays "sad2".</summary>
		public static string AnimationName(Enum type) { return type.ToString().Substring(5).ToLower(); }

		/// <summary>Starts the app and enters the game's round as App.RunGame does, up to its scene being loaded.</summary>
		public static void EnterRound(string gameId, DifficultyMode mode)
		{
			var app = new GameObject("App");
			UnityEngine.Object.DontDestroyOnLoad(app);
			app.AddComponent<AppController>().Init(Resources.Load<NavigationInfo>("Navigation/Start"));
			App.ChangeDifficulty(mode);
			App.RunGame(Project.Game.LoadByGameId(gameId), true, false);
			for (int i = 0; i < 200 && Application.loadedLevelName != gameId; i++) EngineLoop.Step(0.02f);
			Assert.Equal(gameId, Application.loadedLevelName);
		}

		/// <summary>A touch on the screen for one frame.</summary>
		public static void Touch()
		{
			Input.SetTouches(new Touch());
			EngineLoop.Step(0.02f);
			Input.SetTouches();
		}

		/// <summary>As a scene unload does: OnDisable takes the game's objects off Gameplay and the event bus.</summary>
		public static void Unload()
		{
			foreach (GameObject g in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) UnityEngine.Object.DestroyImmediate(g);
		}
	}
}
