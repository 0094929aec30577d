using System;
using System.Collections.Generic;
using System.Linq;
using Games.MashaBerries.Types;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers.DumplingsManager.Controllers;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Settings;
using Games.MashaDumplings.Managers.DumplingsManager.Settings;
using Games.MashaDumplings.Managers.GameManager.Settings;
using Games.MashaDumplings.Managers.MashaAnimationManager.Settings;
using Games.MashaDumplings.Managers.Settings;
using Games.MashaDumplings.UI;
using Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MashaScene;

namespace Game.Tests
{
	/// <summary>The Dumplings game: the round is entered as App.RunGame enters it, then the scene's objects are built.</summary>
	public class DumplingsTests : TestBase
	{
		GameObject panelTutorial, panelStart, panelPause, panelFine;
		Button pauseButton, resumeButton, restartButton;
		Text pointsText, timerText, startText;
		PanelDumplings panelDumplings;
		PanelCollectableObjectsCells cells;
		SkeletonAnimation masha;

		public override void Dispose() { Unload(); }

		void Enter(int gameMode, int masks = 4)
		{
			EnterRound("MashaDumplings", DifficultyMode.Easy);
			BuildScene(gameMode, masks);
			EngineLoop.Step(0.02f);
			EngineLoop.Step(0.02f);
		}

		/// <summary>Builds the objects the game's scene holds, with their inspector fields, then wakes them.</summary>
		void BuildScene(int gameMode, int maskCount)
		{
			GameObject root = new GameObject("Scene");
			root.SetActive(false);
			Camera cam = MainCamera(root.transform);

			var dumplings = ScriptableObject.CreateInstance<DumplingsSettings>();
			foreach (string n in new[] { "dumpling", "dumplingGolden" })
			{
				Transform prefab = Prefab("Test/" + n, "Glow");
				prefab.Find("Glow").gameObject.AddComponent<Image>();
				prefab.gameObject.AddComponent<Button>();
				((RectTransform)prefab).sizeDelta = new Vector2(100, 100);
				Set(dumplings, n + "Prefab", prefab);
			}
			var game = ScriptableObject.CreateInstance<GameSettings>();
			game.levelSettings = new[] { new GameSettings.LevelSettings { levelTime = 20 }, new GameSettings.LevelSettings { levelTime = 20 } };
			var animations = ScriptableObject.CreateInstance<MashaAnimationSettings>();
			Set(animations, "mashaAnimationSettings", Enum.GetValues(typeof(MashaAnimationType)).Cast<MashaAnimationType>().Skip(1)
				.Select(t => new MashaAnimationSettings.MashaAnimationSettingsHolder { mashaAnimationType = t, animationName = AnimationName(t) }).ToArray());
			var objects = ScriptableObject.CreateInstance<CollectableObjectsSettings>();
			objects.objectPrefabs = Enumerable.Range(0, 4).Select(i =>
			{
				Transform prefab = Prefab("Test/object" + i, "MainModel");
				prefab.gameObject.AddComponent<Button>();
				prefab.gameObject.AddComponent<Animator>();
				return prefab;
			}).ToArray();
			objects.objectGlowPrefabs = Enumerable.Range(0, 4).Select(i => Prefab("Test/objectGlow" + i)).ToArray();

			GameObject main = Node("CanvasMain", root.transform);
			panelDumplings = Panel<PanelDumplings>("PanelDumplings", main.transform);
			panelDumplings.spawnPositions = Enumerable.Range(0, 5).Select(i => new PanelDumplings.SpawnPosition
			{
				showPoint = Node("Show" + i, panelDumplings.transform, 200 + i * 200, 300).transform,
				hidePoint = Node("Hide" + i, panelDumplings.transform, 200 + i * 200, 150).transform
			}).ToArray();
			Set(Panel<PanelPan>("PanelPan", main.transform), "pan", Node("Pan", main.transform, 640, 60).transform);
			Panel<PanelDumplingsFull>("PanelDumplingsFull", main.transform);
			var panelMasks = Panel<PanelMasks>("PanelMasks", main.transform);
			Type container = typeof(PanelMasks.MaskContainer);
			Array masks = Array.CreateInstance(container, maskCount);
			for (int i = 0; i < maskCount; i++)
			{
				GameObject mask = Node("Mask" + i, panelMasks.transform, 200 + i * 250, 500);
				mask.AddComponent<Button>();
				mask.AddComponent<CanvasGroup>();
				Node("Glow", mask.transform).AddComponent<Image>();
				object c = Activator.CreateInstance(container);
				Set(c, "mask", mask.AddComponent<MaskController>());
				Set(c, "moveDirrection", new Vector3(0, 1, 0));
				masks.SetValue(c, i);
			}
			Set(panelMasks, "masks", masks);
			Panel<PanelCollectableObjects>("PanelCollectableObjects", main.transform);
			cells = Panel<PanelCollectableObjectsCells>("PanelCollectableObjectsCells", main.transform);
			Set(cells, "cell1", Node("Cell1", cells.transform, 100, 650).transform);
			Set(cells, "cell2", Node("Cell2", cells.transform, 300, 650).transform);
			panelFine = Panel<PanelFine>("PanelFine", main.transform).gameObject;
			panelFine.SetActive(false);

			GameObject ui = Node("CanvasInterface", main.transform);
			var canvasInterface = ui.AddComponent<CanvasInterface>();
			var pInterface = Panel<PanelInterface>("PanelInterface", ui.transform);
			pInterface.pauseButton = pauseButton = NewButton("Pause", pInterface.transform);
			pInterface.tutorialButton = NewButton("Tutorial", pInterface.transform);
			var pPause = Panel<PanelPause>("PanelPause", ui.transform);
			pPause.restartButton = restartButton = NewButton("Restart", pPause.transform);
			pPause.resumButton = resumeButton = NewButton("Resume", pPause.transform);
			var pPoints = Panel<PanelPoints>("PanelPoints", ui.transform);
			pPoints.pointsText = pointsText = NewText("Points", pPoints.transform);
			var pStart = Panel<PanelStartGameTimer>("PanelStartGameTimer", ui.transform);
			pStart.timerText = startText = NewText("Count", pStart.transform);
			var pTimer = Panel<PanelTimer>("PanelTimer", ui.transform);
			pTimer.timerText = timerText = NewText("Time", pTimer.transform);
			Set(canvasInterface, "panelStartGameTimer", pStart);
			Set(canvasInterface, "panelTimer", pTimer);
			Set(canvasInterface, "panelPause", pPause);
			Set(canvasInterface, "panelInterface", pInterface);
			Set(canvasInterface, "panelPoints", pPoints);
			panelStart = pStart.gameObject;
			panelPause = pPause.gameObject;

			GameObject tutorial = Node("CanvasTutorial", root.transform);
			panelTutorial = Panel<PanelTutorial>("PanelTutorial", tutorial.transform).gameObject;

			var engine = Node("GameEngine", root.transform).AddComponent<GameEngine>();
			Set(engine, "canvases", new CanvasBase[] { main.AddComponent<CanvasMain>(), tutorial.AddComponent<CanvasTutorial>() });
			Set(engine, "settings", new SettingsBase[] { dumplings, game, animations, objects });
			engine.mainCanvasCamera = cam;
			engine.canvasInterface = canvasInterface;
			engine.avatarPlace = Node("Avatar", root.transform).transform;
			engine.mashaSkeletonAnimationEasy = engine.mashaSkeletonAnimationNormal = engine.mashaSkeletonAnimationHard = Masha();
			engine.gameMode = gameMode;
			root.SetActive(true);
			masha = engine.avatarPlace.GetComponentInChildren<SkeletonAnimation>();
		}

		/// <summary>The tutorial closes on a touch; the 3-2-1 countdown then starts play.</summary>
		void StartPlay()
		{
			Run(1.6f);
			Touch();
			Run(3.1f);
		}

		/// <summary>Dumplings on their spawn positions, not yet collected.</summary>
		DumplingController[] Live()
		{
			return panelDumplings.GetComponentsInChildren<DumplingController>().Where(d => !d.IfCollected()).ToArray();
		}

		static bool IsGolden(DumplingController d) { return d.name.Contains("Golden"); }
		static Button ButtonOf(Component c) { return c.GetComponent<Button>(); }

		[Fact]
		public void RoundStartsBehindTheTutorialAndATouchStartsTheCountdownThenTheClock()
		{
			Enter(1);
			Assert.True(Gameplay.IsPlaying);
			Assert.True(panelTutorial.activeSelf);
			Assert.Equal("idle4", masha.AnimationName);
			Run(3f);
			Assert.Empty(Live());
			Assert.Equal(60f, Gameplay.Context.Time.TimerValue);

			Touch();
			EngineLoop.Step(0.02f);
			Assert.False(panelTutorial.activeSelf);
			Assert.True(panelStart.activeSelf);
			Assert.Equal("3", startText.text);
			Run(1.5f);
			Assert.Equal("2", startText.text);
			Run(1.6f);
			Assert.False(panelStart.activeSelf);
			Assert.NotEmpty(Live());
			Run(2f);
			Assert.InRange(Gameplay.Context.Time.TimerValue, 57.5f, 58.5f);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void ABatchOfTheDifficultysSizePopsUpAndHidesAfterItsShowTime()
		{
			Enter(1);
			StartPlay();
			DumplingController[] batch = Live();
			Assert.InRange(batch.Length, 1, 3);
			Run(1.5f);
			Assert.All(batch, d => Assert.InRange(d.transform.localPosition.y, 299f, 301f));
			Run(4.5f);
			Assert.All(batch, d => Assert.True(d == null));
			Assert.InRange(Live().Length, 1, 3);
			Assert.DoesNotContain(Live(), d => batch.Contains(d));
			Assert.Equal(0, Gameplay.Context.Score);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void ATappedDumplingGoesIntoThePanForTenAGoldenOneForFiftyAClockOneForFiveSeconds()
		{
			Enter(1);
			StartPlay();
			bool plain = false, golden = false, clock = false;
			for (float t = 0; t < 40f && !clock; t += 0.16f)
			{
				DumplingController d = Live().FirstOrDefault();
				if (d != null)
				{
					float time = Gameplay.Context.Time.TimerValue;
					int score = Gameplay.Context.Score;
					bool isClock = d.IfTimer(), isGolden = IsGolden(d);
					Tap(ButtonOf(d));
					if (isClock) Assert.InRange(Gameplay.Context.Time.TimerValue - time, 4.99f, 5.01f);
					else Assert.Equal(score + (isGolden ? 50 : 10), Gameplay.Context.Score);
					Assert.Equal(Gameplay.Context.Score.ToString(), pointsText.text);
					if (!plain && !isClock && !isGolden)
					{
						Run(3f);
						Assert.True(d == null);
					}
					plain |= !isClock && !isGolden;
					golden |= isGolden && !isClock;
					clock |= isClock;
				}
				Run(0.16f);
			}
			Assert.True(plain && golden && clock);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void AWantedObjectBehindAMaskScoresFiftyAndANewOneIsWantedAWrongOneShowsTheFine()
		{
			Enter(2);
			StartPlay();
			Run(0.5f);
			CollectableObjectsController[] all = UnityEngine.Object.FindObjectsOfType<CollectableObjectsController>();
			Assert.Equal(4, all.Length);
			CollectableObjectsController target = all.First(o => cells.GetCell(o.GetSid()) != null);
			CollectableObjectsController other = all.First(o => cells.GetCell(o.GetSid()) == null);

			Tap(ButtonOf(other.GetMask().GetMask()));
			Tap(ButtonOf(other));
			Assert.Contains("ShakeAction", other.GetAnimator().Triggers);
			Assert.True(panelFine.activeSelf);
			Run(0.3f);
			Assert.StartsWith("sad", masha.AnimationName);
			Assert.Equal(0, Gameplay.Context.Score);
			Run(2f);
			Assert.False(panelFine.activeSelf);

			Tap(ButtonOf(target.GetMask().GetMask()));
			Tap(ButtonOf(target));
			Assert.Equal(50, Gameplay.Context.Score);
			Assert.Equal("50", pointsText.text);
			Run(6f);
			Assert.True(target == null);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<CollectableObjectsController>(), o => cells.GetCell(o.GetSid()) != null && o.transform.parent != cells.transform);
			Assert.Equal(2, cells.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("Test/objectGlow")));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void AClockDumplingThatHidesMakesMashaSad()
		{
			Enter(2);
			StartPlay();
			Run(12.2f);
			DumplingController[] clocks = Live();
			Assert.NotEmpty(clocks);
			Assert.All(clocks, d => Assert.True(d.IfTimer()));
			var seen = new HashSet<string>();
			for (int i = 0; i < 300; i++)
			{
				EngineLoop.Step(0.02f);
				seen.Add(masha.AnimationName);
			}
			Assert.All(clocks, d => Assert.True(d == null));
			Assert.Contains(seen, n => n != null && n.StartsWith("sad"));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void WithFewerObjectsThanCellsTheOneObjectIsWantedAndTheRoundGoesOn()
		{
			Enter(2, 1);
			StartPlay();
			Run(1f);
			CollectableObjectsController only = UnityEngine.Object.FindObjectsOfType<CollectableObjectsController>().Single();
			Assert.NotNull(cells.GetCell(only.GetSid()));
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void PauseResumeWithTheCountdownAndRestart()
		{
			Enter(1);
			StartPlay();
			Tap(ButtonOf(Live().First()));
			Tap(pauseButton);
			EngineLoop.Step(0.02f);
			Assert.True(panelPause.activeSelf);
			Assert.True(resumeButton.gameObject.activeSelf);
			float frozen = Gameplay.Context.Time.TimerValue;
			DumplingController[] paused = Live();
			Run(6f);
			Assert.Equal(frozen, Gameplay.Context.Time.TimerValue);
			Assert.All(paused, d => Assert.True(d != null));

			Tap(resumeButton);
			EngineLoop.Step(0.02f);
			EngineLoop.Step(0.02f);
			Assert.False(panelPause.activeSelf);
			Assert.Equal("3", startText.text);
			Run(4f);
			Assert.True(Gameplay.Context.Time.TimerValue < frozen - 0.5f);

			Tap(pauseButton);
			EngineLoop.Step(0.02f);
			Tap(restartButton);
			Run(0.1f);
			Assert.Equal(0, Gameplay.Context.Score);
			Assert.Equal("0", pointsText.text);
			Assert.Equal(60f, Gameplay.Context.Time.TimerValue);
			Assert.True(panelTutorial.activeSelf);
			Assert.Empty(Live());
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TimeOutEndsTheRoundWithTheTimerAtZeroAndNoResume()
		{
			Enter(1);
			StartPlay();
			Run(61f);
			Assert.True(Gameplay.Finished);
			Assert.Equal("0", timerText.text);
			Assert.True(panelPause.activeSelf);
			Assert.False(resumeButton.gameObject.activeSelf);
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
