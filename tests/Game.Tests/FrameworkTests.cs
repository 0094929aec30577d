using System.Collections.Generic;
using Project;
using Project.Events;
using Project.Examples;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class FrameworkTests : TestBase, IEventListener<GameEvent>, IGameplayElement
	{
		readonly List<EventSpecial> events = new List<EventSpecial>();
		int ticks;

		void IEventListener<GameEvent>.HandleEvent(GameEvent e) { events.Add(e.Special); }
		void IGameplayElement.GameStart(IGameplayContext context) { }
		void IGameplayElement.GameUpdate(IGameplayContext context) { ticks++; }
		void IGameplayElement.GameFinish(IGameplayContext context) { }

		public override void Dispose()
		{
			Notification<GameEvent>.RemoveListener(this);
			Gameplay.RemoveElement(this);
		}

		static Project.Game MakeGame(int scoreToComplete, float timeLimit)
		{
			Project.Game game = ScriptableObject.CreateInstance<Project.Game>();
			game.name = "testGame";
			foreach (DifficultyParameters p in game.difficulty.GetParametersList())
			{
				p.scoreToComplete = scoreToComplete;
				p.timeLimit = timeLimit;
			}
			return game;
		}

		[Fact]
		public void Gameplay_RunPauseResumeFinishRestart_RaiseEventsAndTickElements()
		{
			Notification<GameEvent>.AddListener(this);
			Gameplay.AddElement(this);
			Gameplay.Init(new TestContext());
			Gameplay.Run();
			Run(0.1f);
			Assert.True(Gameplay.IsPlaying);
			Assert.True(ticks > 0);
			Gameplay.Pause();
			Run(0.1f);
			int pausedTicks = ticks;
			Run(0.1f);
			Assert.True(Gameplay.Paused);
			Assert.Equal(pausedTicks, ticks);
			Gameplay.Resume();
			Run(0.1f);
			Gameplay.Finish();
			Run(0.1f);
			Gameplay.Restart();
			Run(0.1f);
			Assert.True(Gameplay.IsPlaying);
			Assert.Equal(new[] { GameEvent.STARTED, GameEvent.PAUSED, GameEvent.RESUME, GameEvent.FINISHED, GameEvent.STARTED }, events);
		}

		[Fact]
		public void GameplayContext_ScoresStarsAndEndsAtTheTimeLimit()
		{
			StartApp();
			Gameplay.Init(new GameplayContext(MakeGame(100, 1f), App.CurrentDifficulty));
			Gameplay.Run();
			Run(0.1f);
			Gameplay.Context.Time.Start();
			Gameplay.Context.AddScore(60);
			Run(0.1f);
			Assert.Equal(3, Gameplay.Context.GetReachedStars());
			Assert.Equal(3, Gameplay.Context.Stars);
			Assert.False(Gameplay.Context.Time.IsOver);
			Run(1f);
			Assert.True(Gameplay.Context.Time.IsOver);
		}

		[Fact]
		public void PlayerProgress_KeepsTheBestResultAndSurvivesTheJsonRoundTrip()
		{
			StartApp();
			Project.Game game = MakeGame(100, 10f);
			foreach (int score in new[] { 80, 30 })
			{
				var context = new GameplayContext(game, App.CurrentDifficulty);
				context.Reset();
				context.AddScore(score);
				context.Update(0f);
				context.FixResults();
			}
			Assert.Equal(80, App.Player.Progress.GetGameLevelResult("testGame", App.CurrentDifficulty).score);

			var storage = new PlayerPrefsStorage();
			storage.SaveObjectData("progress", App.Player.Progress);
			var copy = new PlayerProgress();
			storage.LoadObjectData("progress", copy);
			Assert.Equal(80, copy.GetGameLevelResult("testGame", App.CurrentDifficulty).score);
			Assert.Equal(4, copy.GetGameLevelResult("testGame", App.CurrentDifficulty).stars);
		}

		[Fact]
		public void NavigationHistory_PopsInReverseThenGivesTheDefault()
		{
			NavigationInfo home = ScriptableObject.CreateInstance<NavigationInfo>();
			NavigationInfo a = ScriptableObject.CreateInstance<NavigationInfo>();
			NavigationInfo b = ScriptableObject.CreateInstance<NavigationInfo>();
			var history = new NavigationHistory(10, home);
			history.Push(a);
			history.Push(b);
			Assert.Same(b, history.Pop());
			Assert.Same(a, history.Pop());
			Assert.Same(home, history.Pop());
		}
	}
}
