using System;
using System.IO;
using System.Reflection;
using Project;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from a reset engine: every object destroyed, prefs cleared, the game's statics emptied.</summary>
	public abstract class TestBase : IDisposable
	{
		static TestBase()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", dir);
			UnityEngine.Debug.Quiet = Environment.GetEnvironmentVariable("GAME_TEST_LOG") == null;
		}

		protected TestBase()
		{
			EngineLoop.Reset();
			UnityEngine.Debug.Lines.Clear();
		}

		/// <summary>Sets a serialized field, as the scene file would.</summary>
		protected static T Set<T>(T target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return target; }
			}
			throw new ArgumentException(field);
		}

		/// <summary>The splash scene's boot object, as the host builds it, started and run to the first scene.</summary>
		protected static void StartApp()
		{
			GameObject boot = new GameObject("Splash");
			boot.SetActive(false);
			boot.AddComponent<Project.Controllers.LocalizationController>();
			AppLoader loader = boot.AddComponent<AppLoader>();
			loader.firstNavigation = Resources.Load<NavigationInfo>("Navigation/Start");
			boot.SetActive(true);
			for (int i = 0; i < 500 && Application.loadedLevelName != loader.firstNavigation.sceneName; i++) EngineLoop.Step(0.02f);
			Run(0.1f);
		}

		/// <summary>Runs frames of 20 ms for the given seconds.</summary>
		protected static void Run(float seconds) { EngineLoop.Run(seconds); }

		public virtual void Dispose() { }
	}
}
