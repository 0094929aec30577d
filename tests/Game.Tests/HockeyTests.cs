using Games.MashaHockey;
using Project;
using Project.Controllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.MashaScene;

namespace Game.Tests
{
	/// <summary>The hockey game: the round is entered as App.RunGame enters it, then the scene's objects are built.</summary>
	public class HockeyTests : TestBase
	{
		GamaeManager manager;
		ConveyorController conveyor;
		PenguinController penguin;
		GateController gate;
		Text timerText, countdownText, scoreText;
		GameObject tutorial, pausePanel, endPanel, uiPanel;

		Transform Template(Transform rink, PuckController.TypeObject type)
		{
			GameObject go = Node(type.ToString(), rink, 0, 0, 0, typeof(BoxCollider), typeof(AudioSource), typeof(PuckController));
			go.GetComponent<BoxCollider>().size = new Vector3(60, 60, 60);
			go.GetComponent<PuckController>().typeObject = type;
			go.SetActive(false);
			return go.transform;
		}

		/// <summary>The round entered as the program enters it, then the scene's objects built. The rink is a panel in pixels (1/200 of a world unit); taps land on its collider.</summary>
		void Build(int goldWhen = 0, int starWhen = 0, int clockWhen = 0)
		{
			EnterRound("Hockey", DifficultyMode.Easy);
			var scene = new GameObject("Scene");
			scene.SetActive(false);
			Node("Camera", scene.transform, 0, 0, -10, typeof(Camera)).tag = "MainCamera";
			GameObject rink = Node("Rink", scene.transform, 0, 0, 0, typeof(BoxCollider));
			rink.transform.localScale = Vector3.one / 200f;
			rink.GetComponent<BoxCollider>().size = new Vector3(3000, 2000, 10);
			penguin = Node("Penguin", rink.transform, 304, 0, -71, typeof(BoxCollider), typeof(Animator), typeof(AudioSource)).AddComponent<PenguinController>();
			gate = Node("Gate", rink.transform, 700, 0, -71, typeof(BoxCollider), typeof(AudioSource)).AddComponent<GateController>();
			gate.GetComponent<BoxCollider>().isTrigger = true;
			Transform target = Node("ConveyorTarget", rink.transform, -200, -395, -71).transform;
			conveyor = Panel<ConveyorController>("Conveyor", scene.transform);
			GameObject masha = Node("Masha", scene.transform);
			Skeleton(masha, "masha_lol", "masha_stryke", "masha_sad", "masha_idle");
			masha.AddComponent<AudioSource>();
			masha.AddComponent<MashaSoundController>();
			masha.AddComponent<MashaAnimationController>();
			Panel<SoundController>("Sounds", scene.transform);
			Transform star = Node("StarBonus", rink.transform, 400, 600, -71, typeof(BoxCollider)).transform;
			Transform clock = Node("ClockBonus", rink.transform, -400, 600, -71, typeof(BoxCollider)).transform;
			star.GetComponent<BoxCollider>().size = clock.GetComponent<BoxCollider>().size = new Vector3(100, 100, 100);
			star.gameObject.SetActive(false);
			clock.gameObject.SetActive(false);

			GameObject canvas = Node("Canvas", scene.transform);
			timerText = NewText("Timer", canvas.transform);
			countdownText = NewText("Countdown", canvas.transform);
			countdownText.gameObject.SetActive(false);
			scoreText = NewText("Score", canvas.transform);
			tutorial = Node("Tutorial", canvas.transform);
			pausePanel = Node("PausePanel", canvas.transform);
			endPanel = Node("EndPanel", canvas.transform);
			uiPanel = Node("UiPanel", canvas.transform);
			CanvasInterface panels = canvas.AddComponent<CanvasInterface>();
			Set(panels, "pausePanel", pausePanel);
			Set(panels, "gameEndPanel", endPanel);
			Set(panels, "uiPanel", uiPanel);

			Settings settings = Panel<Settings>("Settings", scene.transform);
			settings.gameSettings = new GameSettings { time = 60, scoreValue = 10, bonusClockValue = 5, bonusStarValue = 20, instGoldPuckWhen = goldWhen, instStarBonusWhen = starWhen, instClockBonusWhen = clockWhen };
			settings.puckSettings = new PuckSettings { speed = 800 };
			settings.conveyorSettings = new ConveyorSettings { parent = rink.transform, target = target };
			settings.uiObjects = new UIObjects { timerText = timerText, screenTimerText = countdownText, scoreText = scoreText, tutorialsPanel = tutorial, canvasInterface = canvas, pausePanel = pausePanel, endGamePanel = endPanel };
			settings.objectsGame = new ObjectsGame
			{
				puck = Template(rink.transform, PuckController.TypeObject.PUCK),
				goldPuck = Template(rink.transform, PuckController.TypeObject.GOLD_PUCK),
				snowBall = Template(rink.transform, PuckController.TypeObject.SNOWBALL),
				starBonus = star,
				clockBonus = clock
			};

			manager = Panel<GamaeManager>("GameManager", scene.transform);
			manager.gate = gate;
			manager.conveyor = conveyor;
			manager.penguin = penguin;
			manager.game = Gameplay.Context.Game;
			scene.SetActive(true);
			EngineLoop.Step(0.02f);
		}

		/// <summary>Dismisses the tutorial and lets the 3-s countdown run out.</summary>
		void Countdown()
		{
			manager.HideTurtorial();
			Run(1.6f);
			Run(3.2f);
		}

		/// <summary>Runs until the conveyor hands an object over.</summary>
		PuckController Ready()
		{
			for (int i = 0; i < 200 && conveyor.GetPuckClone() == null; i++) EngineLoop.Step(0.02f);
			return conveyor.GetPuckClone();
		}

		static void Tap(Vector2 screen)
		{
			Input.PressMouse(screen);
			EngineLoop.Step(0.02f);
			Input.ReleaseMouse();
		}

		/// <summary>Runs until an object of that name stands in the scene, and gives its place on screen.</summary>
		static Vector2 WaitFor(string name)
		{
			for (int i = 0; i < 300 && GameObject.Find(name) == null; i++) EngineLoop.Step(0.02f);
			return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		}

		[Fact]
		public void TutorialThenCountdownThenConveyorHandsAPuck()
		{
			Build();
			Assert.True(tutorial.activeSelf);
			Assert.Equal("0", scoreText.text);

			manager.HideTurtorial();
			Run(1.6f);
			Assert.False(tutorial.activeSelf);
			EngineLoop.Step(0.02f);
			Assert.True(countdownText.gameObject.activeSelf);
			Assert.Equal("3", countdownText.text);

			Run(3.2f);
			Assert.False(countdownText.gameObject.activeSelf);
			PuckController puck = Ready();
			Assert.NotNull(puck);
			Assert.True(puck.GetIfActivate());
			Assert.Equal(new Vector3(-200, -395, -71), puck.transform.localPosition);
			Assert.Equal(StateGame.GAME, manager.GetStateGame());
		}

		[Fact]
		public void Round_ShotsIntoTheGoalScoreByKind_TheTimeOutEndsItAndTheScoreReachesTheProgress()
		{
			Build(goldWhen: 2);
			// The game's HUD takes the finished round to the results screen.
			Set(new GameObject("GameplayUI").AddComponent<GameplayUIController>(), "gameOverNavigation", Resources.Load<NavigationInfo>("Navigation/GameOver"));
			Random.InitState(1);	// the first draw brings a puck
			Countdown();

			PuckController puck = Ready();
			Assert.Equal(PuckController.TypeObject.PUCK, puck.GetTypeObject());
			Tap(new Vector2(1000, 360));
			Assert.Null(conveyor.GetPuckClone());
			gate.SendMessage("OnTriggerEnter", puck.GetComponent<Collider>());
			Assert.Equal("30", scoreText.text);

			// The puck goes 0.03 s after the goal; the next object comes out and is gold.
			PuckController gold = Ready();
			Assert.Equal(PuckController.TypeObject.GOLD_PUCK, gold.GetTypeObject());
			Tap(new Vector2(1000, 360));
			gate.SendMessage("OnTriggerEnter", gold.GetComponent<Collider>());
			Assert.Equal(80, Gameplay.Context.Score);
			Assert.Equal("80", scoreText.text);

			// The round ends at the time-out; a second later the HUD has moved on to the results screen.
			Run(Gameplay.Context.Time.TimerValue + 1.5f);
			Assert.Equal("GameOver", Application.loadedLevelName);
			ResultsScene();
			Assert.Equal(80, App.Player.Progress.GetGameLevelResult("Hockey", DifficultyMode.Easy).score);
			Assert.Empty(EngineLoop.Errors);
		}

		[Fact]
		public void TapOnMashasSideKeepsThePuckReady()
		{
			Build();
			Countdown();
			PuckController puck = Ready();
			Tap(new Vector2(300, 360));
			Assert.Same(puck, conveyor.GetPuckClone());
		}

		[Fact]
		public void TapThatHitsNothingShootsNothingAndSoundsNothing()
		{
			Build();
			SoundManager sounds = new GameObject("SoundManager").AddComponent<SoundManager>();
			Set(sounds, "actionSounds", System.Array.ConvertAll(new[] { "puckHit", "snowballHit", "goldenPuckHit" }, a => new SceneActionSounds { ActionName = a, VoiceIds = new int[0], SfxVoice = new int[0], Sfx = new[] { 0 } }));
			Set(sounds, "clips", new[] { new AudioClip() });
			Countdown();
			PuckController puck = Ready();
			Tap(new Vector2(1275, 360));	// beyond the rink's edge
			Assert.Same(puck, conveyor.GetPuckClone());
			Assert.All(sounds.GetComponents<AudioSource>(), s => Assert.Empty(s.PlayedOneShots));

			Tap(new Vector2(1000, 360));
			Assert.Null(conveyor.GetPuckClone());
			Assert.Single(sounds.GetComponents<AudioSource>(), s => s.PlayedOneShots.Count == 1);
		}

		[Fact]
		public void SnowballsOnThePenguinScoreAndTheThirdStunsIt()
		{
			Build();
			Random.InitState(0);	// the first three draws bring snowballs
			Countdown();
			Collider penguinCollider = penguin.GetComponent<Collider>();
			int[] scores = { 10, 20, 70 };
			for (int i = 0; i < 3; i++)
			{
				PuckController ball = Ready();
				Assert.Equal(PuckController.TypeObject.SNOWBALL, ball.GetTypeObject());
				Tap(new Vector2(1000, 360));
				// What the physics engine sends both sides on contact.
				penguin.SendMessage("OnCollisionEnter", new Collision(ball.GetComponent<Collider>(), new ContactPoint()));
				ball.SendMessage("OnCollisionEnter", new Collision(penguinCollider, new ContactPoint()));
				Assert.Equal(scores[i], Gameplay.Context.Score);
				Assert.Equal(i == 2, penguin.GetIfWait());
			}
			Assert.True(penguinCollider.isTrigger);
			Run(5.1f);
			Assert.False(penguinCollider.isTrigger);
		}

		[Fact]
		public void StarAndClockBonusesAreTakenByATap()
		{
			Build(starWhen: 2, clockWhen: 1);
			manager.HideTurtorial();
			Vector2 clock = WaitFor("ClockBonus(Clone)");
			float before = Gameplay.Context.Time.TimerValue;
			Tap(clock);
			Assert.True(Gameplay.Context.Time.TimerValue > before + 4.9f);
			Assert.Equal(Color.green, timerText.color);
			Assert.Equal(0, Gameplay.Context.Score);

			// The object goes; the second one brings the star.
			Object.Destroy(Ready().gameObject);
			Tap(WaitFor("StarBonus(Clone)"));
			Assert.Equal(20, Gameplay.Context.Score);
			Assert.Equal("20", scoreText.text);
		}

		[Fact]
		public void PauseResumeAndRestart()
		{
			Build();
			Countdown();
			PuckController puck = Ready();
			manager.GamePause();
			EngineLoop.Step(0.02f);
			Assert.True(Gameplay.Paused);
			float left = Gameplay.Context.Time.TimerValue;
			Run(1f);
			Assert.Equal(left, Gameplay.Context.Time.TimerValue);
			Assert.True(pausePanel.activeSelf);
			Assert.False(uiPanel.activeSelf);

			manager.GameResume();
			Run(0.1f);
			Assert.True(Gameplay.IsPlaying);
			Assert.True(uiPanel.activeSelf);
			Assert.True(Gameplay.Context.Time.TimerValue < left);

			manager.GameRestart();
			Run(0.1f);
			Assert.True(tutorial.activeSelf);
			Assert.Equal(StateGame.TUTORIAL, manager.GetStateGame());
			Assert.True(puck == null);
			Assert.Equal(0, Gameplay.Context.Score);
		}

		/// <summary>The game's own clock ends the round, whether its label shows or not (the HUD, which would end it too, is left out).</summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TimeOutFinishesTheRound(bool timerShown)
		{
			Build();
			timerText.gameObject.SetActive(timerShown);
			Countdown();
			Run(57f);
			Assert.True(Gameplay.Finished);
			Assert.Equal(StateGame.ENDGAME, manager.GetStateGame());
			Assert.True(endPanel.activeSelf);
			Assert.False(uiPanel.activeSelf);
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
