using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The chores step game: a scene of steps run by the program's ScenarioController inside a Gameplay
	/// round, played with the mouse through the stand-in.
	/// </summary>
	public class ChoresTests : TestBase
	{
		GameObject scene;
		ScenarioController scenario;
		UIController ui;
		HandPointerController hand;
		ParticleSystem stars;
		GameObject foreground;

		public ChoresTests()
		{
			// Gameplay keeps the elements of earlier tests registered.
			((IList)typeof(Gameplay).GetField("_elements", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			Gameplay.Init(new Project.Examples.TestContext());
			BuildScene();
		}

		/// <summary>The scene's objects, built inactive; Play wakes them as loading the scene would.</summary>
		void BuildScene()
		{
			scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject cam = Go("Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -10);
			hand = Go("Hand").AddComponent<HandPointerController>();
			hand.gameObject.AddComponent<Animator>();
			ui = Go("UI").AddComponent<UIController>();
			ui.Cloud = Go("Cloud", 5, 3);
			ui.BigImageTip = Sprite(Go("Tip", 5, 3, ui.Cloud));
			FxManager fx = Go("Fx").AddComponent<FxManager>();
			stars = Go("Stars").AddComponent<ParticleSystem>();
			fx.particleSystems = new List<ParticleSystemContainer> { new ParticleSystemContainer { id = "stars", system = stars } };
			foreground = Go("Foreground");
			Go("GameplayManager").AddComponent<GameplayManager>().foregroundScreen = foreground;
			scenario = Go("Scenario").AddComponent<ScenarioController>();
			scenario.states = new List<BaseStateController>();
			scenario.tipDelay = 100f;
		}

		GameObject Go(string name, float x = 0, float y = 0, GameObject parent = null)
		{
			var go = new GameObject(name);
			go.transform.SetParent((parent ?? scene).transform, false);
			go.transform.position = new Vector3(x, y, 0);
			return go;
		}

		static SpriteRenderer Sprite(GameObject go, int size = 100)
		{
			var texture = new Texture2D(size, size);
			texture.SetPixels(Enumerable.Repeat(Color.white, size * size).ToArray());
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
			renderer.sprite = UnityEngine.Sprite.Create(texture, new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
			return renderer;
		}

		static BoxCollider2D Box(GameObject go, bool trigger = false, bool body = false)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = trigger;
			if (body) go.AddComponent<Rigidbody2D>();
			return box;
		}

		/// <summary>A step with a sprite and a collider, added to the scenario in order.</summary>
		T Step<T>(string id, float x, float y, GameObject parent = null) where T : BaseStateController
		{
			GameObject go = Go(id, x, y, parent);
			SpriteRenderer renderer = Sprite(go);
			Box(go, false, true);
			T state = go.AddComponent<T>();
			state.spriteRenderer = renderer;
			state.StateId = id;
			scenario.states.Add(state);
			return state;
		}

		InnerItemController Inner(string name, GameObject parent, float alpha)
		{
			GameObject go = Go(name, parent.transform.position.x, parent.transform.position.y, parent);
			Sprite(go).color = new Color(1, 1, 1, alpha);
			return go.AddComponent<InnerItemController>();
		}

		void Play()
		{
			scene.SetActive(true);
			Run(0.1f);
		}

		static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

		static void Tap(Vector3 world)
		{
			Input.PressMouse(OnScreen(world));
			EngineLoop.Step(0.02f);
			Input.ReleaseMouse();
			EngineLoop.Step(0.02f);
		}

		/// <summary>Presses at the first point, drags through the others (10 frames each) and lets go.</summary>
		static void Drag(params Vector3[] path)
		{
			Input.PressMouse(OnScreen(path[0]));
			EngineLoop.Step(0.02f);
			for (int i = 1; i < path.Length; i++)
			{
				for (int f = 1; f <= 10; f++)
				{
					Input.SetMousePosition(OnScreen(Vector3.Lerp(path[i - 1], path[i], f / 10f)));
					EngineLoop.Step(0.02f);
				}
			}
			EngineLoop.Step(0.02f);
			Input.ReleaseMouse();
			EngineLoop.Step(0.02f);
		}

		/// <summary>Strokes that cover a 1x1 layer centred at the point with a 25 px washer.</summary>
		static Vector3[] Scrub(Vector3 from, Vector3 at)
		{
			var path = new List<Vector3> { from };
			foreach (float y in new[] { 0.375f, 0.125f, -0.125f, -0.375f })
			{
				path.Add(at + new Vector3(-0.6f, y));
				path.Add(at + new Vector3(0.6f, y));
			}
			return path.ToArray();
		}

		static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

		[Fact]
		public void Round_RunFromTheGameList_StepsStartInOrder_TheLastFinishesItIntoGameOverAndTheProgress()
		{
			// The game's scene is loaded over the app.
			Object.DontDestroyOnLoad(scene);
			MashaScene.EnterRound("Chores", DifficultyMode.Easy);
			Assert.Contains(App.GameManager.GetAllGames(), g => g.id == "Chores");
			Set(ui, "gameOverNavigation", Resources.Load<NavigationInfo>("Navigation/GameOver"));
			scenario.candyMinCount = 2;
			TapStateController plate = Step<TapStateController>("plate", -2, 0);
			TapStateController cup = Step<TapStateController>("cup", 2, 0);
			Play();
			Assert.True(plate.enabled);
			Assert.False(cup.enabled);

			Tap(plate.transform.position);
			Run(0.1f);
			Assert.Equal(25, stars.Emitted);
			Assert.True(cup.enabled);
			Assert.False(Gameplay.Finished);

			Tap(cup.transform.position);
			Run(0.1f);
			Assert.True(Gameplay.Finished);
			Run(1.5f);
			Assert.Equal("GameOver", EngineLoop.ActiveSceneName);
			ResultsScene();
			Assert.Equal(2, App.Player.Progress.GetGameLevelResult("Chores", DifficultyMode.Easy).score);
		}

		[Fact]
		public void Restart_TheReloadedSceneStartsANewRoundAtItsFirstStep()
		{
			TapStateController plate = Step<TapStateController>("plate", -2, 0);
			Step<TapStateController>("cup", 2, 0);
			Play();
			Tap(plate.transform.position);
			Run(0.1f);

			ui.RestartGame();
			Run(0.1f);
			BuildScene();
			plate = Step<TapStateController>("plate", -2, 0);
			Step<TapStateController>("cup", 2, 0);
			Play();
			Assert.True(Gameplay.IsPlaying);
			Assert.True(plate.enabled);
		}

		[Fact]
		public void Hint_AfterTheTipDelayTheHandShowsTheStep_ATouchStopsIt()
		{
			TapStateController plate = Step<TapStateController>("plate", 0, 0);
			plate.glowSpriteRenderer = Sprite(Go("Glow", 0, 0, plate.gameObject));
			plate.Contour = Go("Contour", 0, 0, plate.gameObject);
			scenario.tipDelay = 1f;
			Play();
			Run(1.1f);
			Assert.True(ui.Cloud.activeSelf);
			Assert.Same(plate.spriteRenderer.sprite, ui.BigImageTip.sprite);
			Assert.True(plate.glowSpriteRenderer.color.a > 0f);
			Run(1.2f);
			Assert.True(hand.gameObject.activeSelf);
			Assert.Contains("Click", hand.GetComponent<Animator>().Triggers);
			Assert.True(plate.Contour.activeSelf);

			Input.PressMouse(OnScreen(plate.transform.position));
			EngineLoop.Step(0.02f);
			Assert.False(hand.gameObject.activeSelf);
			Assert.False(plate.Contour.activeSelf);
			Assert.False(ui.Cloud.activeSelf);
			Assert.Equal(0f, plate.glowSpriteRenderer.color.a);
		}

		[Fact]
		public void DragAndTap_AWrongDropReturnsThePiece_OnTheGhostItFinishes()
		{
			DragAndTapStateController rook = Step<DragAndTapStateController>("rook", -2, 0);
			GameObject ghost = Go("RookGhost", 2, 1);
			Box(ghost, true);
			rook.DragGhost = ghost.AddComponent<DragGhostController>();
			Play();

			Drag(new Vector3(-2, 0), new Vector3(0, -3));
			Run(1f);
			Near(new Vector3(-2, 0), rook.transform.position);

			Drag(new Vector3(-2, 0), new Vector3(2, 1));
			Run(1f);
			Near(ghost.transform.position, rook.transform.position);
			Assert.False(ghost.activeSelf);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void TwoStates_PlacedItemTurnsAndCrossFades_TappedItemGlidesToItsGhost()
		{
			TwoStatesDragAndTapStateController cup = Step<TwoStatesDragAndTapStateController>("cup", -2, 0);
			cup.idleStateController = Inner("CupIdle", cup.gameObject, 1);
			cup.finishedStateController = Inner("CupDone", cup.gameObject, 0);
			cup.destinationTargetRotation = new Vector3(0, 0, 90);
			GameObject cupGhost = Go("CupGhost", 2, 0);
			Box(cupGhost, true);
			cup.DragGhost = cupGhost.AddComponent<DragGhostController>();
			TwoStatesTapStateController lid = Step<TwoStatesTapStateController>("lid", -2, -3);
			lid.idleStateController = Inner("LidIdle", lid.gameObject, 1);
			lid.finishedStateController = Inner("LidDone", lid.gameObject, 0);
			lid.TapGhost = Go("LidGhost", 2, -3).AddComponent<TapGhostController>();
			Play();

			Drag(new Vector3(-2, 0), new Vector3(2, 0));
			Run(3f);
			Assert.Equal(90f, cup.idleStateController.transform.eulerAngles.z, 2);
			Assert.Equal(0f, cup.idleStateController.GetComponent<SpriteRenderer>().color.a);
			Assert.Equal(1f, cup.finishedStateController.GetComponent<SpriteRenderer>().color.a);
			Assert.True(lid.enabled);

			Tap(lid.transform.position);
			Run(2f);
			Near(lid.TapGhost.transform.position, lid.transform.position);
			Assert.Equal(1f, lid.finishedStateController.GetComponent<SpriteRenderer>().color.a);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void ZoomIn_ATapBringsTheItemUprightToTheCentreAndZoomsIt()
		{
			ZoomInStateController book = Step<ZoomInStateController>("book", 3, 2);
			book.transform.rotation = Quaternion.Euler(0, 0, 30);
			book.idleStateController = Inner("BookIdle", book.gameObject, 1);
			book.TapGhost = Go("BookGhost").AddComponent<TapGhostController>();
			book.ZoomToTarget = true;
			book.TargetScale = new Vector3(2, 2, 2);
			Play();

			Tap(book.transform.position);
			Run(1f);
			Near(Vector3.zero, book.transform.position);
			Assert.Equal(0f, book.transform.eulerAngles.z, 2);
			Near(new Vector3(2, 2, 2), book.idleStateController.transform.localScale);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void ZoomOut_StartsOnItsOwn_FadesThenGlidesToItsGhost()
		{
			ZoomOutStateController photo = Step<ZoomOutStateController>("photo", 0, 0);
			photo.idleStateController = Inner("PhotoIdle", photo.gameObject, 1);
			photo.finishedStateController = Inner("PhotoDone", photo.gameObject, 0);
			photo.TapGhost = Go("PhotoGhost", 3, -2).AddComponent<TapGhostController>();
			Play();

			Run(0.5f);
			Near(Vector3.zero, photo.transform.position);
			Run(1.5f);
			Near(new Vector3(3, -2), photo.transform.position);
			Assert.Equal(1f, photo.finishedStateController.GetComponent<SpriteRenderer>().color.a);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void DragIntoContainer_ThePieceGlidesInAndVanishes()
		{
			DragStateController sock = Step<DragStateController>("sock", -3, 0);
			GameObject basket = Go("Basket", 3, 0);
			Box(basket, true);
			sock.DragGhost = basket.AddComponent<DragAgregatorController>();
			sock.DragGhost.agregatorAnchor = Go("BasketInside", 3, -0.5f, basket).transform;
			Play();

			Drag(new Vector3(-3, 0), new Vector3(3, 0));
			Run(1f);
			Assert.False(sock.gameObject.activeSelf);
			Near(new Vector3(3, -0.5f), sock.transform.position);
			Assert.Empty(sock.DragGhost.AvailableObjects);
			Assert.Equal(25, stars.Emitted);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void DragWithAnimation_OpenedDraggedParkedAndLaunched_TheClipFinishesIt()
		{
			DragAndAnimationStateController jar = Step<DragAndAnimationStateController>("jar", -2, 0);
			Animator animator = jar.gameObject.AddComponent<Animator>();
			jar.isClosed = true;
			jar.animationPosition = new Vector3(2, 0, -0.1f);
			jar.transform.position = new Vector3(-2, 0, -0.1f);
			GameObject shelf = Go("Shelf", 2, 0);
			Box(shelf, true);
			jar.DragGhost = shelf.AddComponent<DragAgregatorController>();
			Play();

			Tap(jar.transform.position);
			Drag(new Vector3(-2, 0), new Vector3(2, 0));
			Run(0.5f);
			Near(jar.animationPosition, jar.transform.position);
			Tap(jar.transform.position);
			Assert.Equal(new[] { "Open", "MainAnimation" }, animator.Triggers);

			jar.ContinueFromAnimator();
			Run(0.1f);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void DragFromHintCloud_AFailedDropReshowsTheTip_OnTheGhostItTakesItsFinishLook()
		{
			AvatarDragStateController toy = Step<AvatarDragStateController>("toy", 0, 0);
			toy.clickCollider = toy.GetComponent<BoxCollider2D>();
			toy.objectCollider = Box(toy.gameObject);
			toy.finishSprite = Sprite(Go("Finished")).sprite;
			GameObject ghost = Go("ToyGhost", -3, -2);
			Box(ghost, true);
			toy.DragGhost = ghost.AddComponent<DragGhostController>();
			Play();
			Assert.True(ui.Cloud.activeSelf);
			Assert.Same(toy.spriteRenderer.sprite, ui.BigImageTip.sprite);

			Vector3 cloud = ui.Cloud.transform.position;
			foreach (Vector3 drop in new[] { new Vector3(3, -3), ghost.transform.position })
			{
				Input.PressMouse(OnScreen(cloud));
				EngineLoop.Step(0.02f);
				ui.Hold();
				Assert.False(ui.Cloud.activeSelf);
				Drag(cloud, drop);
				Run(1f);
			}
			Near(ghost.transform.position, toy.transform.position);
			Assert.Same(toy.finishSprite, toy.spriteRenderer.sprite);
			Assert.True(Gameplay.Finished);
		}

		/// <summary>A washer (sponge, rag) far in front, scrubbing the given layer.</summary>
		WasherController Washer(string name, float x, BaseDustController layer)
		{
			GameObject go = Go(name, x, -3);
			go.transform.position = new Vector3(x, -3, -3);
			Sprite(go);
			Box(go, true, true);
			go.AddComponent<Animator>();
			WasherController washer = go.AddComponent<WasherController>();
			washer.Dust = layer;
			layer.Washer = washer;
			return washer;
		}

		T Layer<T>(string name, GameObject item) where T : BaseDustController
		{
			GameObject go = Go(name, item.transform.position.x, item.transform.position.y, item);
			Sprite(go);
			Box(go, true);
			return go.AddComponent<T>();
		}

		[Fact]
		public void WashCup_ScrubbedCleanItGoesBackToItsPlace()
		{
			WashableObjectController cup = Step<WashableObjectController>("cup", -3, -2);
			cup.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			cup.moveSpeed = 10f;
			cup.dustController = Layer<DustController>("Dust", cup.gameObject);
			cup.washerController = Washer("Sponge", 3, cup.dustController);
			Play();

			Tap(cup.transform.position);
			Run(1f);
			Assert.True(foreground.activeSelf);
			Drag(Scrub(cup.washerController.transform.position, Vector3.zero));
			Run(1f);
			Assert.True(cup.dustController.GetComponent<SpriteRenderer>().sprite.texture.GetPixels().All(p => p.a == 0f));
			Near(new Vector3(-3, -2), cup.transform.position);
			Assert.Equal(0.5f, cup.transform.localScale.x, 3);
			Assert.False(foreground.activeSelf);
			Assert.True(Gameplay.Finished);
		}

		/// <summary>A dish on a stand with its soap, water and dirt layers, sponge, rag and the sink.</summary>
		CleanableController Dish(out SinkController sink)
		{
			CleanableController plate = Step<CleanableController>("plate", -3, -2, Go("Dish"));
			plate.moveSpeed = 10f;
			plate.soapController = Layer<DishSoapController>("Soap", plate.gameObject);
			plate.waterController = Layer<DustController>("Water", plate.gameObject);
			plate.spongeWasherController = Washer("Sponge", 3, plate.soapController);
			plate.ragWasherController = Washer("Rag", 4.5f, plate.waterController);
			plate.dirtLayer = Go("Dirt", -3, -2, plate.gameObject);
			Sprite(plate.dirtLayer);
			plate.washerPosition = Go("AtSink", -5, 2);
			plate.finishPosition = Go("Shelf", 5, 2);
			GameObject bg = Go("Bg");
			Box(bg).size = new Vector2(20, 20);
			plate.bgCollider = bg.GetComponent<BoxCollider2D>();
			sink = Go("Sink", -5, 3).AddComponent<SinkController>();
			Box(sink.gameObject);
			sink.water = Go("Water", -5, 3, sink.gameObject);
			sink.rinseTime = 0.5f;
			Play();
			return plate;
		}

		[Fact]
		public void WashDish_SoapedRinsedAndWiped_ThenItMovesToItsFinishPlace()
		{
			SinkController sink;
			CleanableController plate = Dish(out sink);
			Tap(plate.transform.position);
			Run(1f);
			Drag(Scrub(plate.spongeWasherController.transform.position, Vector3.zero));
			Run(1.5f);
			Assert.Equal(1, plate.stateCounter);
			Near(new Vector3(-5, 2), plate.transform.position);
			Assert.False(plate.dirtLayer.activeSelf);

			Tap(sink.transform.position);
			Run(0.3f);
			Assert.True(sink.water.activeSelf);
			Run(1.5f);
			Assert.Equal(0f, plate.soapController.GetComponent<SpriteRenderer>().color.a);
			Assert.Equal(1f, plate.waterController.GetComponent<SpriteRenderer>().color.a);
			Near(new Vector3(0, 0, -2), plate.transform.position);

			Drag(Scrub(plate.ragWasherController.transform.position, new Vector3(0, 0, -2)));
			Run(1.5f);
			Near(new Vector3(5, 2), plate.transform.position);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void WashDish_TheRagPassHintScrubsTheWaterWithACopyOfTheRag()
		{
			SinkController sink;
			CleanableController plate = Dish(out sink);
			Tap(plate.transform.position);
			Run(1f);
			Drag(Scrub(plate.spongeWasherController.transform.position, Vector3.zero));
			Run(1.5f);
			Tap(sink.transform.position);
			Run(2f);
			scenario.tipDelay = 0.5f;
			Run(2f);
			Assert.Same(plate.ragWasherController.GetComponent<SpriteRenderer>().sprite, ui.BigImageTip.sprite);

			hand.EndAnimation("Hold");
			GhostWasherController ghost = Object.FindObjectOfType<GhostWasherController>();
			Assert.Same(plate.ragWasherController.GetComponent<SpriteRenderer>().sprite, ghost.GetComponent<SpriteRenderer>().sprite);
			Assert.Same(plate.waterController, ghost.Dust);
		}

		[Fact]
		public void AStepFinishes_WhenTheSceneHasNoStarsEffect()
		{
			TapStateController plate = Step<TapStateController>("plate", 0, 0);
			scene.GetComponentsInChildren<FxManager>(true)[0].particleSystems.Clear();
			Play();
			Tap(plate.transform.position);
			Run(0.1f);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void Dirt_SetStateFadesTheMaterialColour()
		{
			SpriteRenderer dirt = Sprite(Go("Dirt"));
			DirtController controller = dirt.gameObject.AddComponent<DirtController>();
			Play();
			controller.SetState(0.3f);
			Assert.Equal(0.3f, dirt.material.color.a, 3);
		}

		[Fact]
		public void SpoonFeeding_FilledAtThePotFedToTheCreature_AfterTheSetSpoonsItFinishes()
		{
			GameObject spoonRoot = Go("SpoonRoot", 0, -2);
			CreatureSpoonController spoon = Step<CreatureSpoonController>("spoon", 0, -2, spoonRoot);
			spoon.RootObject = spoonRoot;
			spoon.spoonRoot = spoonRoot;
			spoon.treshold = 0.01f;
			spoon.dragSpeed = 300f;
			spoon.moveBackSpeed = 0.5f;
			spoon.Porridge = Go("Porridge", 0, -2, spoonRoot);
			GameObject body = Go("SpoonBody", 0, -2, spoonRoot);
			Box(body, true, true);
			spoon.spoonBody = body.AddComponent<CreatureSpoonBodyController>();
			spoon.potController = Go("Pot", -3, 0).AddComponent<PotController>();
			Box(spoon.potController.gameObject, true);
			spoon.potController.levels = new List<GameObject> { Go("Full"), Go("Half"), Go("Empty") };
			CreatureController bear = Go("Bear", 3, 0).AddComponent<CreatureController>();
			Box(bear.gameObject, true);
			spoon.creatureController = bear;
			bear.targetSpoon = spoon;
			bear.iterations = 2;
			bear.eatTime = 0.5f;
			bear.mouthController = Go("Mouth", 3, 0, bear.gameObject).AddComponent<MouthController>();
			bear.mouthController.openedMouth = Go("MouthOpen");
			bear.mouthController.closedMouth = Go("MouthClosed");
			bear.eyesController = Go("Eyes", 3, 0, bear.gameObject).AddComponent<EyesController>();
			bear.eyesController.openedEyes = Go("EyesOpen");
			bear.eyesController.closedEyes = Go("EyesClosed");
			bear.stomachController = Go("Stomach", 3, 0, bear.gameObject).AddComponent<StomachController>();
			bear.stomachController.levels = new List<GameObject> { Go("Hungry"), Go("Fed"), Go("Full") };
			Play();

			for (int spoonful = 1; spoonful <= 2; spoonful++)
			{
				Input.PressMouse(OnScreen(new Vector3(0, -2)));
				EngineLoop.Step(0.02f);
				foreach (Vector3 point in new[] { new Vector3(-3, 0), new Vector3(-3, 0.1f), new Vector3(3, 0) })
				{
					for (int f = 1; f <= 10; f++)
					{
						Input.SetMousePosition(OnScreen(point));
						EngineLoop.Step(0.02f);
					}
				}
				Assert.True(spoon.Porridge.activeSelf);
				Assert.True(bear.mouthController.openedMouth.activeSelf);
				Input.ReleaseMouse();
				EngineLoop.Step(0.02f);
				Assert.False(spoon.Porridge.activeSelf);
				Assert.Equal(spoonful, bear.currentIteration);
				Run(1.2f);
			}
			Assert.True(spoon.potController.levels[2].activeSelf);
			Assert.True(bear.stomachController.levels[2].activeSelf);
			Assert.False(spoonRoot.activeSelf);
			Assert.True(Gameplay.Finished);
		}

		[Fact]
		public void Bars_ShowTheTimeLeftAndTheCandyMultiplier()
		{
			Step<TapStateController>("plate", 0, 0);
			scenario.candyMinCount = 5;
			scenario.timeBarConfigurations = new[]
			{
				new TimeBarConfiguration { timeBorder = 0.75f, multiplier = 3 },
				new TimeBarConfiguration { timeBorder = 0.4f, multiplier = 2 }
			};
			TimeBarController timeBar = Go("TimeBar").AddComponent<TimeBarController>();
			timeBar.progressBarImage = Go("TimeFill").AddComponent<Image>();
			timeBar.candyLabel = Go("Candies").AddComponent<Text>();
			PowerBarController powerBar = Go("PowerBar").AddComponent<PowerBarController>();
			powerBar.progressBarImage = Go("PowerFill").AddComponent<Image>();
			powerBar.candyLabel = Go("Power").AddComponent<Text>();
			Play();
			Assert.Equal("15", timeBar.candyLabel.text);

			Run(30f);
			Assert.Equal(0.5f, timeBar.progressBarImage.fillAmount, 1);
			Assert.Equal("10", timeBar.candyLabel.text);
			Assert.Equal("50", powerBar.candyLabel.text);
			Assert.Equal(0.5f, powerBar.progressBarImage.fillAmount, 1);
		}
	}
}
