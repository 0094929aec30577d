using System.Reflection;
using Games.MashaHockey;
using Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The hockey scene built as its objects stand, entered as the program enters a game.</summary>
	public class HockeyTests : TestBase
	{
		GamaeManager manager;
		ConveyorController conveyor;
		PenguinController penguin;
		GateController gate;
		Text timerText, countdownText, scoreText;
		GameObject tutorial, pausePanel, endPanel, uiPanel;

		static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
		}

		static GameObject Make(string name, Transform parent, Vector3 localPosition, params System.Type[] components)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = localPosition;
			foreach (System.Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A Spine skeleton whose data holds the named animations.</summary>
		internal static SkeletonAnimation Skeleton(GameObject go, params string[] animations)
		{
			var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			data.skeletonJSON = new TextAsset("{\"bones\":[{\"name\":\"root\"}],\"animations\":{" + string.Join(",", System.Array.ConvertAll(animations, a => "\"" + a + "\":{}")) + "}}");
			SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
			skeleton.skeletonDataAsset = data;
			return skeleton;
		}

		Transform Template(Transform rink, PuckController.TypeObject type)
		{
			GameObject go = Make(type.ToString(), rink, Vector3.zero, typeof(BoxCollider), typeof(AudioSource), typeof(PuckController));
			go.GetComponent<BoxCollider>().size = new Vector3(60, 60, 60);
			go.GetComponent<PuckController>().typeObject = type;
			go.SetActive(false);
			return go.transform;
		}

		/// <summary>The rink is a panel in pixels (1/200 of a world unit); taps land on its collider.</summary>
		void Build(int goldWhen = 0, int starWhen = 0, int clockWhen = 0)
		{
			new GameObject("App").AddComponent<AppController>().Init(Resources.Load<NavigationInfo>("Navigation/Start"));
			Project.Game game = Project.Game.LoadByGameId("Hockey");
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));

			var scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject cam = Make("Camera", scene.transform, new Vector3(0, 0, -10), typeof(Camera));
			cam.tag = "MainCamera";
			GameObject rink = Make("Rink", scene.transform, Vector3.zero, typeof(BoxCollider));
			rink.transform.localScale = Vector3.one / 200f;
			rink.GetComponent<BoxCollider>().size = new Vector3(3000, 2000, 10);
			penguin = Make("Penguin", rink.transform, new Vector3(304, 0, -71), typeof(BoxCollider), typeof(Animator), typeof(AudioSource), typeof(PenguinController)).GetComponent<PenguinController>();
			gate = Make("Gate", rink.transform, new Vector3(700, 0, -71), typeof(BoxCollider), typeof(AudioSource), typeof(GateController)).GetComponent<GateController>();
			gate.GetComponent<BoxCollider>().isTrigger = true;
			Transform target = Make("ConveyorTarget", rink.transform, new Vector3(-200, -395, -71)).transform;
			conveyor = Make("Conveyor", scene.transform, Vector3.zero, typeof(ConveyorController)).GetComponent<ConveyorController>();
			GameObject masha = Make("Masha", scene.transform, Vector3.zero);
			Skeleton(masha, "masha_lol", "masha_stryke", "masha_sad", "masha_idle");
			masha.AddComponent<AudioSource>();
			masha.AddComponent<MashaSoundController>();
			masha.AddComponent<MashaAnimationController>();
			Make("Sounds", scene.transform, Vector3.zero, typeof(SoundController));
			Transform star = Make("StarBonus", rink.transform, new Vector3(400, 600, -71), typeof(BoxCollider)).transform;
			Transform clock = Make("ClockBonus", rink.transform, new Vector3(-400, 600, -71), typeof(BoxCollider)).transform;
			star.GetComponent<BoxCollider>().size = clock.GetComponent<BoxCollider>().size = new Vector3(100, 100, 100);
			star.gameObject.SetActive(false);
			clock.gameObject.SetActive(false);

			GameObject canvas = Make("Canvas", scene.transform, Vector3.zero);
			timerText = Make("Timer", canvas.transform, Vector3.zero, typeof(Text)).GetComponent<Text>();
			countdownText = Make("Countdown", canvas.transform, Vector3.zero, typeof(Text)).GetComponent<Text>();
			countdownText.gameObject.SetActive(false);
			scoreText = Make("Score", canvas.transform, Vector3.zero, typeof(Text)).GetComponent<Text>();
			tutorial = Make("Tutorial", canvas.transform, Vector3.zero);
			pausePanel = Make("PausePanel", canvas.transform, Vector3.zero);
			endPanel = Make("EndPanel", canvas.transform, Vector3.zero);
			uiPanel = Make("UiPanel", canvas.transform, Vector3.zero);
			CanvasInterface panels = canvas.AddComponent<CanvasInterface>();
			Set(panels, "pausePanel", pausePanel);
			Set(panels, "gameEndPanel", endPanel);
			Set(panels, "uiPanel", uiPanel);

			Settings settings = Make("Settings", scene.transform, Vector3.zero, typeof(Settings)).GetComponent<Settings>();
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

			manager = Make("GameManager", scene.transform, Vector3.zero, typeof(GamaeManager)).GetComponent<GamaeManager>();
			manager.gate = gate;
			manager.conveyor = conveyor;
			manager.penguin = penguin;
			manager.game = game;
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
		public void ShotsIntoTheGoalScoreByKind()
		{
			Build(goldWhen: 2);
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

		[Fact]
		public void TimeOutFinishesTheRound()
		{
			Build();
			Countdown();
			Run(57f);
			Assert.True(Gameplay.Finished);
			Assert.True(endPanel.activeSelf);
			Assert.False(uiPanel.activeSelf);
			Assert.Empty(EngineLoop.Errors);
		}
	}
}
