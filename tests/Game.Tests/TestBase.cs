using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using Project;
using Project.Controllers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from a reset engine: every object destroyed, prefs cleared, the game's statics emptied.</summary>
	public abstract class TestBase : IDisposable
	{
		/// <summary>Puts the game's static fields back as the program starts with them (taken before the first test).</summary>
		static readonly Action resetGameStatics;

		static TestBase()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", dir);
			UnityEngine.Debug.Quiet = Environment.GetEnvironmentVariable("GAME_TEST_LOG") == null;
			foreach (Type t in typeof(App).Assembly.GetTypes())
				if (!t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral) resetGameStatics += Keep(null, f, true);
		}

		/// <summary>What puts a field back as it is now: its value, a collection's items, a plain object's own fields (singletons, registries, counters, DailyBonus.Current).</summary>
		static Action Keep(object owner, FieldInfo f, bool deep)
		{
			object v = f.GetValue(owner);
			Action put = f.IsStatic && f.IsInitOnly ? null : () => f.SetValue(owner, v);
			if (v is IList list && !list.IsFixedSize)
			{
				object[] items = list.Cast<object>().ToArray();
				put += () => { list.Clear(); foreach (object i in items) list.Add(i); };
			}
			else if (v is IDictionary dict)
			{
				DictionaryEntry[] entries = dict.Cast<DictionaryEntry>().ToArray();
				put += () => { dict.Clear(); foreach (DictionaryEntry e in entries) dict[e.Key] = e.Value; };
			}
			else if (deep && v != null && v.GetType().Assembly == typeof(App).Assembly && !(v is UnityEngine.Object) && !v.GetType().IsValueType)
				for (Type t = v.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo g in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						put += Keep(v, g, false);
			return put;
		}

		protected TestBase()
		{
			EngineLoop.Reset();
			// A new start of the program (its statics as at start) on a device and accounts as a test begins with them.
			resetGameStatics?.Invoke();
			EngineLoop.ResetWorld();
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

		/// <summary>The results scene as far as its controller needs it: it fixes the round's result in the player's progress.</summary>
		protected static void ResultsScene()
		{
			GameObject screen = new GameObject("GameOverScene");
			screen.SetActive(false);
			GameResultsController controller = screen.AddComponent<GameResultsController>();
			Set(controller, "runLastOpenedGameButton", new GameObject("RunNext"));
			Set(controller, "restartGameButton", new GameObject("Restart"));
			screen.SetActive(true);
			Run(1f);
		}

		/// <summary>A server on this machine answers for the sites the code probes (the WWW stand-in's hosts table points them at it).</summary>
		protected static HttpListener ServeProbedSites()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string root = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			var server = new HttpListener();
			server.Prefixes.Add(root);
			server.Start();
			new Thread(() => { try { while (true) server.GetContext().Response.Close(); } catch (Exception) { } }) { IsBackground = true }.Start();
			WWW.Hosts["www.google.com"] = WWW.Hosts["www.vk.com"] = root;
			return server;
		}

		/// <summary>Runs frames of 20 ms for the given seconds.</summary>
		protected static void Run(float seconds) { EngineLoop.Run(seconds); }

		public virtual void Dispose() { }
	}
}
