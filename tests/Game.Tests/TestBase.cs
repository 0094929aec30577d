using System;
using System.IO;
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

		/// <summary>Runs frames of 20 ms for the given seconds.</summary>
		protected static void Run(float seconds) { EngineLoop.Run(seconds); }

		public virtual void Dispose() { }
	}
}
