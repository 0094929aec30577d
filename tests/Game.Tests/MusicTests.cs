using System.IO;
using System.Linq;
using Games.ZenvotoMusic;
using Project;
using Project.Controllers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MashaScene;
using MusicManager = Games.ZenvotoMusic.GameManager;

namespace Game.Tests
{
	/// <summary>The music game: the round is entered as App.RunGame enters it, then the scene's objects are built.</summary>
	public class MusicTests : TestBase
	{
		MusicManager manager;
		CollidersController[] zones = new CollidersController[4];
		BtnHandler[] buttons = new BtnHandler[4];
		Transform[] spawns = new Transform[4];
		AudioSource plus;

		static string TimingFile { get { return FileHandler.GetPath() + "timing.txt"; } }

		static GameObject Note(string path, ObjType type)
		{
			GameObject go = Prefab(path).gameObject;
			go.tag = "QUANEVEX_Note";
			go.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<NoteController>().type = type;
			return go;
		}

		/// <summary>The round entered as the program enters it, then the scene's objects built: four lanes in a panel of pixels (1/100 of a world unit), notes fall from y 500 through the hit zones at -300.</summary>
		void Build(string chart)
		{
			if (File.Exists(TimingFile)) File.Delete(TimingFile);
			EnterRound("Music", DifficultyMode.Easy);
			var scene = new GameObject("Scene");
			scene.SetActive(false);
			SoundsController sounds = Node("Sounds", scene.transform, 0, 0, 0, typeof(AudioSource)).AddComponent<SoundsController>();
			plus = Panel<AudioSource>("Plus", scene.transform);
			Set(sounds, "plusAudioSource", plus);
			Set(sounds, "eventsWithSounds", new SoundsController.EventsWithSounds[0]);
			Node("BonusSounds", scene.transform, 0, 0, 0, typeof(AudioSource), typeof(BonusSoundsSource));

			manager = Panel<MusicManager>("GameManager", scene.transform);
			manager.game = Gameplay.Context.Game;
			manager.timingDataEasy = manager.timingDataNormal = manager.timingDataHard = chart;
			manager.timePath = new float[] { 1, 1, 1, 1 };
			manager.parrent = Node("Lanes", scene.transform).transform;
			manager.parrent.localScale = Vector3.one / 100f;
			manager.note = new GameObject[4];
			manager.goldNote = new GameObject[4];
			manager.spawns = spawns;
			manager.targets = new Transform[4];
			manager.colliders = zones;
			manager.btn = new Button[4];
			for (int i = 0; i < 4; i++)
			{
				float x = -300 + 200 * i;
				manager.note[i] = Note("Music/Note" + i, ObjType.NOTE);
				manager.goldNote[i] = Note("Music/GoldNote" + i, ObjType.GOLD_NOTE);
				spawns[i] = Node("Spawn" + i, manager.parrent, x, 500).transform;
				manager.targets[i] = Node("Target" + i, manager.parrent, x, -600).transform;
				zones[i] = Node("Zone" + i, manager.parrent, x, -300, 0, typeof(BoxCollider2D)).AddComponent<CollidersController>();
				zones[i].GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
				zones[i].GetComponent<BoxCollider2D>().isTrigger = true;
				manager.btn[i] = Node("Button" + i, scene.transform, 0, 0, 0, typeof(Animator)).AddComponent<Button>();
				buttons[i] = manager.btn[i].gameObject.AddComponent<BtnHandler>();
				Set(buttons[i], "btnType", (BtnHandler.BtnType)i);
			}
			manager.alarm = Note("Music/Alarm", ObjType.ALARM);
			manager.roads = Panel<Animator>("Roads", scene.transform).gameObject;
			manager.tutorial = Node("Tutorial", scene.transform);
			manager.skeletonAnimation = Skeleton(Node("Masha", scene.transform), "animation");
			manager.canvasInterface = Node("Canvas", scene.transform);
			Transform canvas = manager.canvasInterface.transform;
			manager.timerText = NewText("Timer", canvas);
			manager.screenTimerText = NewText("Countdown", canvas);
			manager.scoreText = NewText("Score", canvas);
			manager.comboText = Node("Combo", canvas, 0, 0, 0, typeof(Animator)).AddComponent<Text>();
			manager.pausePanel = Node("PausePanel", canvas);
			manager.pauseBtn = NewButton("PauseButton", canvas);
			scene.SetActive(true);
			EngineLoop.Step(0.02f);
		}

		/// <summary>Dismisses the tutorial and lets the 3-s countdown run out.</summary>
		void Countdown()
		{
			manager.HideTutotial();
			Run(1.6f);
			Run(3.1f);
		}

		/// <summary>Waits for a note in the lane's zone and presses the lane button.</summary>
		void Hit(int lane)
		{
			for (int i = 0; i < 200 && !zones[lane].GetInZone(); i++) EngineLoop.Step(0.02f);
			Assert.True(zones[lane].GetInZone());
			Tap(lane);
		}

		void Tap(int lane)
		{
			buttons[lane].OnPointerDown(new PointerEventData(null));
		}

		static GameObject[] Notes()
		{
			return GameObject.FindGameObjectsWithTag("QUANEVEX_Note");
		}

		[Fact]
		public void CountdownThenNotesComeFromTheChart()
		{
			Build("l 2 t 2\nl 4 t 3");
			Assert.True(manager.tutorial.activeSelf);
			manager.HideTutotial();
			Run(1.6f);
			Assert.False(manager.tutorial.activeSelf);
			Assert.Equal("3", manager.screenTimerText.text);
			Run(3.1f);
			Assert.Equal(StateGame.GAME, manager.GetStateGame());
			Assert.False(manager.screenTimerText.gameObject.activeSelf);

			// Each note comes its lane's path time (1 s) before its hit time.
			Run(0.7f);
			Assert.Empty(Notes());
			Run(0.5f);
			Assert.Equal(spawns[1].position.x, Assert.Single(Notes()).transform.position.x);
			Run(1f);
			Assert.Equal(2, Notes().Length);
		}

		[Fact]
		public void Round_HitsInTheZoneScoreGoldComboAndAlarm_TheTimeOutEndsItAndTheScoreReachesTheProgress()
		{
			Build(string.Join("\n", Enumerable.Range(2, 21).Select(t => "l 1 t " + t)));
			// The game's HUD takes the finished round to the results screen.
			Set(new GameObject("GameplayUI").AddComponent<GameplayUIController>(), "gameOverNavigation", Resources.Load<NavigationInfo>("Navigation/GameOver"));
			Countdown();
			for (int i = 1; i <= 20; i++) Hit(0);
			// 20 notes: 17 plain (1 each), gold notes 6, 11, 16 (3 each), two combos (25 each).
			Assert.Equal(76, Gameplay.Context.Score);
			Assert.Equal("76", manager.scoreText.text);

			// The note after the 20th is the alarm: +5 s.
			for (int i = 0; i < 200 && !zones[0].GetInZone(); i++) EngineLoop.Step(0.02f);
			Assert.Equal(ObjType.ALARM, zones[0].GetObjType());
			float left = Gameplay.Context.Time.TimerValue;
			Tap(0);
			Assert.True(Gameplay.Context.Time.TimerValue > left + 4.9f);
			Assert.Equal(76, Gameplay.Context.Score);

			// The round ends at the time-out; a second later the HUD has moved on to the results screen.
			Run(Gameplay.Context.Time.TimerValue + 1.5f);
			Assert.Equal("GameOver", Application.loadedLevelName);
			ResultsScene();
			Assert.Equal(76, App.Player.Progress.GetGameLevelResult("Music", DifficultyMode.Easy).score);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TapOutOfZoneAndMissedNoteResetTheCombo()
		{
			Build("l 1 t 2\nl 1 t 3\nl 1 t 4");
			Countdown();
			Hit(0);
			Assert.Equal(1, manager.GetComboCount());
			Tap(1);
			Assert.Equal(0, manager.GetComboCount());
			Assert.Equal(1, Gameplay.Context.Score);

			Hit(0);
			Assert.Equal(1, manager.GetComboCount());
			Assert.Equal(1f, plus.volume);
			// The third note falls through its zone unplayed.
			for (int i = 0; i < 200 && !zones[0].GetInZone(); i++) EngineLoop.Step(0.02f);
			Run(0.5f);
			Assert.Equal(0, manager.GetComboCount());
			Assert.Equal(0f, plus.volume);
			Assert.Equal(2, Gameplay.Context.Score);
		}

		[Fact]
		public void PauseFreezesNotesAndResumeCountsDownAgain()
		{
			Build("l 1 t 2");
			Countdown();
			Run(1.1f);
			Transform note = Assert.Single(Notes()).transform;
			manager.GamePause();
			Run(0.1f);
			Assert.Equal(StateGame.PAUSE, manager.GetStateGame());
			Assert.True(manager.pausePanel.activeSelf);
			Vector3 at = note.position;
			float left = Gameplay.Context.Time.TimerValue;
			Run(1f);
			Assert.Equal(at, note.position);
			Assert.Equal(left, Gameplay.Context.Time.TimerValue);

			manager.Resume();
			Run(0.1f);
			Assert.False(manager.pausePanel.activeSelf);
			Assert.Equal(StateGame.READINESS, manager.GetStateGame());
			Run(3.1f);
			Assert.Equal(StateGame.GAME, manager.GetStateGame());
			Assert.NotEqual(at, note.position);
		}

		[Fact]
		public void RecordModeWritesTheTimingFileAndPlayModeReadsItBack()
		{
			Build("l 1 t 2");
			manager.StartRecording();
			Run(0.1f);
			Countdown();
			Assert.Empty(Notes());
			Run(1f);
			Tap(2);
			Run(1f);
			Tap(0);
			Run(60f);
			Assert.True(Gameplay.Finished);
			string[] lines = File.ReadAllLines(TimingFile);
			Assert.Equal(2, lines.Length);
			Assert.StartsWith("l 3 t 1", lines[0]);
			Assert.StartsWith("l 1 t 2", lines[1]);

			manager.PlayRecording();
			Run(0.1f);
			Countdown();
			Run(0.2f);
			Assert.Equal(spawns[2].position.x, Assert.Single(Notes()).transform.position.x);
		}

		/// <summary>The game's own clock ends the round, with or without its label (the HUD, which would end it too, is left out).</summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TimeOutFinishesTheRound(bool withTimerLabel)
		{
			Build("l 1 t 2");
			if (!withTimerLabel) manager.timerText = null;
			Countdown();
			Run(59.5f);
			Assert.False(Gameplay.Finished);
			Run(1f);
			Assert.True(Gameplay.Finished);
			Assert.True(Gameplay.Context.Time.Stopped);
		}
	}
}
