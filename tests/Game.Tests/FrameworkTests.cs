using System.Collections.Generic;
using Project;
using Project.Events;
using Project.Examples;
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
	}
}
