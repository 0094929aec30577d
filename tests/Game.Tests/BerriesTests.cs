using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Games.MashaBerries.GameEngine;
using Games.MashaBerries.GameEngine.Managers.BarriesManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.BearPawsManager.Controllers;
using Games.MashaBerries.GameEngine.Managers.Jars.Controllers;
using Games.MashaBerries.GameEngine.Settings;
using Games.MashaBerries.Managers.BarriesManager.Settings;
using Games.MashaBerries.Managers.Jars.Settings;
using Games.MashaBerries.Managers.MashaAnimationManager.Settings;
using Games.MashaBerries.Managers.MusicManager.Settings;
using Games.MashaBerries.Types;
using Games.MashaBerries.UI;
using Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MashaScene;

namespace Game.Tests
{
	/// <summary>The Berries game: the round is entered as App.RunGame enters it, then the scene's objects are built.</summary>
	public class BerriesTests : TestBase
	{
		GameObject root, panelJars, panelTutorial, panelInterface, panelStart, panelPause;
		Button pauseButton, tutorialButton, resumeButton, restartButton;
		Text pointsText, timerText, startText;
		Transform spawnCarrot;
		SkeletonAnimation masha;
		RectTransform smoke, smokeEnd;
		Image smokeImage;
		GameEngine engine;

		static Transform Berry(string path)
		{
			Transform t = Prefab(path, "MainModel", "Glow", "Carrot", "CarrotFull");
			t.gameObject.AddComponent<Button>();
			t.gameObject.AddComponent<CanvasGroup>();
			return t;
		}

		static Transform Jar(string path)
		{
			Transform t = Prefab(path, "Jam", "Glow");
			t.Find("Glow").gameObject.SetActive(false);
			t.gameObject.AddComponent<Animator>();
			t.gameObject.AddComponent<CanvasGroup>();
			return t;
		}

		void Enter(DifficultyMode mode)
		{
			EnterRound("MashaBerries", mode);
			BuildScene();
			EngineLoop.Step(0.02f);
			EngineLoop.Step(0.02f);
		}

		/// <summary>Builds the objects the game's scene holds, with their inspector fields, then wakes them.</summary>
		void BuildScene()
		{
			root = new GameObject("Scene");
			root.SetActive(false);
			var cam = MainCamera(root.transform);

			var items = new Dictionary<string, Transform>();
			foreach (string n in new[] { "carrot", "cherry", "cones", "raspberry", "strawberry" })
			{
				items[n] = Berry("Test/" + n);
				items[n + "Golden"] = Berry("Test/" + n + "Golden");
				items[n + "Jar"] = Jar("Test/" + n + "Jar");
			}

			GameObject settingsObject = Node("Settings", root.transform);
			var berries = settingsObject.AddComponent<BarriesSettings>();
			var jars = settingsObject.AddComponent<JarSettings>();
			foreach (string n in new[] { "carrot", "cherry", "cones", "raspberry", "strawberry" })
			{
				Set(berries, n + "Prefab", items[n]);
				Set(berries, n + "GoldenPrefab", items[n + "Golden"]);
				Set(jars, n + "JarPrefab", items[n + "Jar"]);
			}
			berries.timerPrefab = Berry("Test/timer");
			berries.candyPrefab = Berry("Test/candy");
			var animations = settingsObject.AddComponent<MashaAnimationSettings>();
			Set(animations, "mashaAnimationSettings", Enum.GetValues(typeof(MashaAnimationType)).Cast<MashaAnimationType>().Skip(1)
				.Select(t => new MashaAnimationSettings.MashaAnimationSettingsHolder { mashaAnimationType = t, animationName = AnimationName(t) }).ToArray());
			var music = settingsObject.AddComponent<MusicSettings>();
			Type soundType = typeof(MusicSettings).GetNestedType("SoundSettings", BindingFlags.NonPublic);
			Array sounds = Array.CreateInstance(soundType, 1);
			object sound = Activator.CreateInstance(soundType, true);
			Set(sound, "audio", Resources.Load<AudioClip>("Test/music"));
			sounds.SetValue(sound, 0);
			Set(music, "soundSettings", sounds);
			var engineSettings = settingsObject.AddComponent<GameEngineSettings>();

			// The main canvas: spawn areas, jars, paws, smoke and the interface panels.
			GameObject main = Node("CanvasMain", root.transform);
			var areas = Panel<PanelSpawnAreas>("PanelSpawnAreas", main.transform);
			var types = new[] { BerryTypes.Carrot, BerryTypes.Cherry, BerryTypes.Cones, BerryTypes.Raspberry, BerryTypes.Strawberry };
			areas.spawnAreas = types.Select((t, i) =>
			{
				GameObject area = Node("Area" + t, areas.transform);
				Node("ZoneEnd", Node("Zone", area.transform, 100 + i * 250, 400).transform, 60, 60);
				return new PanelSpawnAreas.SpawnArea { id = t.ToString(), berryType = t, panel = area.transform };
			}).ToArray();
			spawnCarrot = Panel<PanelSpawnCarrot>("PanelSpawnCarrot", main.transform).transform;
			panelJars = Panel<PanelJars>("PanelJars", main.transform).gameObject;
			var paws = Panel<PanelBearPaws>("PanelBearPaws", main.transform);
			paws.bearPawsController = Node("BearPaws", paws.transform).AddComponent<BearPawsController>();
			paws.bearPawsController.leftPawAnimatorGameObject = Node("LeftPaw", paws.bearPawsController.transform);
			paws.bearPawsController.rightPawAnimatorGameObject = Node("RightPaw", paws.bearPawsController.transform);
			paws.hideTransform = Node("Hide", paws.transform, 0, -300).transform;
			paws.showTransform = Node("Show", paws.transform, 0, 55).transform;
			var smokePanel = Panel<PanelSmoke>("PanelSmoke", main.transform);
			smokePanel.smokeTransform = smoke = (RectTransform)Node("Smoke", smokePanel.transform).transform;
			smokePanel.smokeImage = smokeImage = smoke.gameObject.AddComponent<Image>();
			smokePanel.beginPose = (RectTransform)Node("Begin", smokePanel.transform, 0, 600).transform;
			smokePanel.endPose = smokeEnd = (RectTransform)Node("End", smokePanel.transform, 300, 600).transform;

			GameObject ui = Node("CanvasInterface", main.transform);
			var canvasInterface = ui.AddComponent<CanvasInterface>();
			var pInterface = Panel<PanelInterface>("PanelInterface", ui.transform);
			pInterface.pauseButton = pauseButton = NewButton("Pause", pInterface.transform);
			pInterface.tutorialButton = tutorialButton = NewButton("Tutorial", pInterface.transform);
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
			panelInterface = pInterface.gameObject;
			panelStart = pStart.gameObject;
			panelPause = pPause.gameObject;

			GameObject tutorial = Node("CanvasTutorial", root.transform);
			panelTutorial = Panel<PanelTutorial>("PanelTutorial", tutorial.transform).gameObject;

			engine = Node("GameEngine", root.transform).AddComponent<GameEngine>();
			Set(engine, "canvases", new CanvasBase[] { main.AddComponent<CanvasMain>(), tutorial.AddComponent<CanvasTutorial>() });
			Set(engine, "settings", engineSettings);
			engine.mainCanvasCamera = cam;
			engine.canvasInterface = canvasInterface;
			engine.avatarPlace = Node("Avatar", root.transform).transform;
			engine.mashaSkeletonAnimationEasy = engine.mashaSkeletonAnimationNormal = engine.mashaSkeletonAnimationHard = Masha();
			root.SetActive(true);
			masha = engine.avatarPlace.GetComponentInChildren<SkeletonAnimation>();
		}

		public override void Dispose() { Unload(); }

		/// <summary>A touch closes the tutorial; the 3-2-1 countdown then starts play.</summary>
		void StartPlay()
		{
			Run(1.6f);
			Touch();
			Run(3.1f);
		}

		static BerriesController[] Berries() { return UnityEngine.Object.FindObjectsOfType<BerriesController>(); }
		JarController[] Jars() { return panelJars.GetComponentsInChildren<JarController>(true); }
		JarController JarOf(BerryTypes t) { return Jars().First(j => j.GetBerryTypes() == t); }

		/// <summary>Runs until a spawned item meets the condition.</summary>
		static BerriesController WaitFor(Func<BerriesController, bool> condition, float seconds = 20f)
		{
			for (float t = 0; t < seconds; t += 0.02f)
			{
				BerriesController b = Berries().FirstOrDefault(x => !x.IfDestroyed() && condition(x));
				if (b != null) return b;
				EngineLoop.Step(0.02f);
			}
			throw new Exception("no such item appeared");
		}

		static bool IsBerry(BerriesController b) { return b.GetBerryTypes() != BerryTypes.Timer && b.GetBerryTypes() != BerryTypes.Candy; }

		[Fact]
		public void RoundStartsBehindTheTutorialAndATouchStartsTheCountdownThenTheClock()
		{
			Enter(DifficultyMode.Easy);
			Assert.Empty(EngineLoop.Errors);
			Assert.True(Gameplay.IsPlaying);
			Assert.True(panelTutorial.activeSelf);
			Assert.False(panelInterface.activeSelf);
			Assert.False(panelJars.activeSelf);
			Assert.NotNull(masha);
			Assert.Equal(Vector3.zero, masha.transform.localPosition);
			Assert.Equal("idle1", masha.AnimationName);
			Assert.Equal(new[] { 205f, 525f, 845f }, Jars().Select(j => j.transform.localPosition.x).OrderBy(x => x));
			Assert.Equal("0", pointsText.text);
			Run(3f);
			Assert.Equal(60f, Gameplay.Context.Time.TimerValue);

			Touch();
			EngineLoop.Step(0.02f);
			Assert.False(panelTutorial.activeSelf);
			Assert.True(panelJars.activeSelf);
			Assert.True(panelStart.activeSelf);
			Assert.Equal("3", startText.text);
			Run(1.5f);
			Assert.Equal("2", startText.text);
			Assert.Equal(60f, Gameplay.Context.Time.TimerValue);
			Run(1.6f);
			Assert.False(panelStart.activeSelf);
			Run(2f);
			Assert.InRange(Gameplay.Context.Time.TimerValue, 57.5f, 58.5f);
			Assert.StartsWith("5", timerText.text);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void ItemsOfTheJarsKindsSpawnAtTheRateFadeAfterTheirShowTimeAndEveryTenthIsAClockEveryFifteenthACandy()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			var jarTypes = Jars().Select(j => j.GetBerryTypes()).ToList();
			var seen = new List<BerriesController>();
			var born = new Dictionary<BerriesController, float>();
			var gone = new Dictionary<BerriesController, float>();
			for (float t = 0; t < 45f && seen.Count < 15; t += 0.02f)
			{
				EngineLoop.Step(0.02f);
				foreach (BerriesController b in Berries().Where(b => !seen.Contains(b))) { seen.Add(b); born[b] = t; }
				foreach (BerriesController b in seen.Where(b => b == null && !gone.ContainsKey(b))) gone[b] = t;
			}
			Assert.Equal(15, seen.Count);
			Assert.Equal(BerryTypes.Timer, seen[9].GetBerryTypes());
			Assert.Equal(BerryTypes.Candy, seen[14].GetBerryTypes());
			Assert.All(seen.Where(IsBerry), b => Assert.Contains(b.GetBerryTypes(), jarTypes));
			Assert.InRange(born[seen[2]] - born[seen[1]], 1.45f, 1.55f);
			Assert.InRange(gone[seen[1]] - born[seen[1]], 5.95f, 6.05f);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void ATappedBerryFliesIntoTheTappedJarAFullJarScoresMoreAndIsSwappedAWrongChoiceShakesItsJar()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			BerriesController first = WaitFor(IsBerry);
			BerryTypes firstType = first.GetBerryTypes();
			Tap(first.GetButton());
			BerriesController second = WaitFor(b => IsBerry(b) && b != first);
			Tap(second.GetButton());
			EngineLoop.Step(0.02f);
			Assert.True(first == null);
			Assert.Contains("ShakeAction", JarOf(firstType).GetAnimator().Triggers);
			Run(0.3f);
			Assert.StartsWith("sad", masha.AnimationName);
			Assert.Equal(0, Gameplay.Context.Score);

			// The selected berry grew by a fifth and its jar glows (Easy); tapping the jar sends it there.
			Assert.InRange(second.GetRectTransform().sizeDelta.y, 119.9f, 120.1f);
			JarController jar = JarOf(second.GetBerryTypes());
			Assert.True(jar.transform.Find("Glow").gameObject.activeSelf);
			jar.OnPointerClick(new PointerEventData(null));
			Run(3f);
			Assert.True(second == null);
			Assert.Equal(10, Gameplay.Context.Score);
			Assert.Equal("10", pointsText.text);

			// Four more berries fill the jar: 5 × 10 + 30.
			for (int i = 0; i < 4; i++)
			{
				BerriesController b = WaitFor(x => x.GetBerryTypes() == jar.GetBerryTypes() && !x.IfGolden(), 60f);
				Tap(b.GetButton());
				jar.OnPointerClick(new PointerEventData(null));
				Run(3f);
			}
			Assert.True(jar.IfFull());
			Assert.Equal(80, Gameplay.Context.Score);
			Run(30f);
			Assert.True(jar == null);
			Assert.Equal(3, Jars().Length);
			Assert.DoesNotContain(Jars(), j => j.IfFull());
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void ABerryDroppedOnItsJarScoresAndOneDroppedElsewhereIsRemoved()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			BerriesController berry = WaitFor(IsBerry);
			JarController jar = JarOf(berry.GetBerryTypes());
			berry.OnBeginDrag(null);
			Input.SetMousePosition(jar.transform.position);
			berry.OnDrag(null);
			Assert.Equal(jar.transform.position, berry.transform.position);
			berry.OnEndDrag(null);
			EngineLoop.Step(0.02f);
			Assert.True(berry == null);
			Assert.Equal(10, Gameplay.Context.Score);

			berry = WaitFor(IsBerry);
			jar = JarOf(berry.GetBerryTypes());
			berry.OnBeginDrag(null);
			Input.SetMousePosition(new Vector2(640, 700));
			berry.OnDrag(null);
			berry.OnEndDrag(null);
			EngineLoop.Step(0.02f);
			Assert.True(berry == null);
			Assert.Equal(10, Gameplay.Context.Score);
			Assert.Contains("ShakeAction", jar.GetAnimator().Triggers);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TheClockAddsFiveSecondsAndTheCandyFiftyPoints()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			BerriesController clock = WaitFor(b => b.GetBerryTypes() == BerryTypes.Timer, 30f);
			float before = Gameplay.Context.Time.TimerValue;
			Tap(clock.GetButton());
			Assert.InRange(Gameplay.Context.Time.TimerValue - before, 4.99f, 5.01f);
			Assert.Equal(Color.green, timerText.color);
			BerriesController candy = WaitFor(b => b.GetBerryTypes() == BerryTypes.Candy, 30f);
			Tap(candy.GetButton());
			EngineLoop.Step(0.02f);
			Assert.True(clock == null && candy == null);
			Assert.Equal(50, Gameplay.Context.Score);
			Assert.Equal("50", pointsText.text);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void PauseResumeWithTheCountdownRestartAndTheTutorialButton()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			Tap(pauseButton);
			EngineLoop.Step(0.02f);
			Assert.True(Gameplay.Paused);
			Assert.True(panelPause.activeSelf);
			Assert.True(resumeButton.gameObject.activeSelf);
			float frozen = Gameplay.Context.Time.TimerValue;
			Run(2f);
			Assert.Equal(frozen, Gameplay.Context.Time.TimerValue);

			Tap(resumeButton);
			EngineLoop.Step(0.02f);
			EngineLoop.Step(0.02f);
			Assert.True(Gameplay.IsPlaying);
			Assert.False(panelPause.activeSelf);
			Assert.True(panelStart.activeSelf);
			Assert.Equal("3", startText.text);
			Run(3.1f);
			Assert.False(panelStart.activeSelf);
			Run(1f);
			Assert.True(Gameplay.Context.Time.TimerValue < frozen - 0.5f);

			// The tutorial button pauses the round behind the tutorial.
			Tap(tutorialButton);
			EngineLoop.Step(0.02f);
			Assert.True(panelTutorial.activeSelf);
			frozen = Gameplay.Context.Time.TimerValue;
			Run(1f);
			Assert.Equal(frozen, Gameplay.Context.Time.TimerValue);

			// Restart: score 0, the round rebuilt behind the tutorial, with new jars.
			Touch();
			Run(3.2f);
			BerriesController berry = WaitFor(IsBerry);
			JarController oldJar = JarOf(berry.GetBerryTypes());
			berry.OnBeginDrag(null);
			Input.SetMousePosition(oldJar.transform.position);
			berry.OnDrag(null);
			berry.OnEndDrag(null);
			Assert.Equal(10, Gameplay.Context.Score);
			Tap(pauseButton);
			EngineLoop.Step(0.02f);
			Tap(restartButton);
			Run(0.1f);
			Assert.Equal(0, Gameplay.Context.Score);
			Assert.Equal("0", pointsText.text);
			Assert.Equal(60f, Gameplay.Context.Time.TimerValue);
			Assert.True(panelTutorial.activeSelf);
			Assert.False(panelPause.activeSelf);
			Assert.True(oldJar == null);
			Assert.Equal(3, Jars().Length);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TimeOutFinishesTheRoundWithTheTimerAtZeroAndNoResume()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			Run(61f);
			Assert.True(Gameplay.Finished);
			Assert.Equal("0", timerText.text);
			Assert.True(panelPause.activeSelf);
			Assert.False(resumeButton.gameObject.activeSelf);
			int count = Berries().Length;
			Run(10f);
			Assert.Equal(count, Berries().Length);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TheBackgroundMusicPlaysInPlayAndPausesWithThePause()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			AudioSource source = engine.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == "music");
			Assert.True(source.isPlaying);
			Assert.True(source.loop);
			Tap(pauseButton);
			EngineLoop.Step(0.02f);
			Assert.False(source.isPlaying);
		}

		[Fact]
		public void TheSmokeDriftsTowardItsEndPoseWhileFadingIn()
		{
			Enter(DifficultyMode.Easy);
			StartPlay();
			Run(1f);
			Assert.True(smoke.localPosition.x > 10f && smoke.localPosition.x < smokeEnd.localPosition.x);
			Assert.True(smokeImage.color.a > 0.1f);
		}

		[Fact]
		public void TheJarGlowsOnEasyOnly()
		{
			Enter(DifficultyMode.Normal);
			StartPlay();
			BerriesController berry = WaitFor(IsBerry);
			Tap(berry.GetButton());
			Assert.False(JarOf(berry.GetBerryTypes()).transform.Find("Glow").gameObject.activeSelf);
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
