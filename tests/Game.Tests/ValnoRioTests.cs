using System;
using System.Linq;
using CYTEBEX.ValnoRio;
using Project;
using Project.Animations;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>The mm_* mini-games, each played through the app: the game is run, its scene's objects built, then touched.</summary>
	public class ValnoRioTests : TestBase
	{
		// The camera (orthographic size 360 on the 1280x720 screen) shows one world unit per pixel, the origin at the centre.
		static Vector2 ScreenOf(Vector3 world) { return new Vector2(world.x + 640, world.y + 360); }

		/// <summary>Starts the app, runs the game as the game list does and builds what every mm_* scene holds.</summary>
		static void Play(string gameId, DifficultyMode mode = DifficultyMode.Easy)
		{
			StartApp();
			App.ChangeDifficulty(mode);
			RunGame(gameId);
		}

		static void RunGame(string gameId)
		{
			bool loaded = false;
			Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> onLoaded = (scene, mode) => loaded |= scene.name == gameId;
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += onLoaded;
			App.RunGame(Project.Game.LoadByGameId(gameId), true, false);
			for (int i = 0; i < 50 && !loaded; i++) Run(0.1f);
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= onLoaded;
			Assert.Equal(gameId, EngineLoop.ActiveSceneName);
			new GameObject("TouchScript", typeof(TouchScript.TouchManager));
			var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
			cam.GetComponent<Camera>().orthographicSize = 360;
			foreach (string popup in new[] { "ScoreValue", "TimerValue+5", "TimerValue-5" })
			{
				var go = new GameObject(popup, typeof(TextMesh), typeof(mm_screenMessage));
				Resources.Register(popup, go);
			}
		}

		/// <summary>The rules object with its tutorial; set runs before it wakes, as the scene's fields are.</summary>
		static T Rules<T>(Action<T> set = null) where T : mm_basicGameRules
		{
			var go = new GameObject("Rules", typeof(AudioSource));
			go.SetActive(false);
			T rules = go.AddComponent<T>();
			rules.tutorialObject = new GameObject("Tutorial");
			if (set != null) set(rules);
			go.SetActive(true);
			return rules;
		}

		/// <summary>Masha's skeleton (every animation of her packs) under the avatar place, with the idle and kill counters.</summary>
		static SkeletonAnimation Masha()
		{
			var names = new[] { "funny", "sad", "idle" }.SelectMany(p => Resources.Load<AnimationInfoPack>("Animations/Masha/" + p).Animations).Select(a => a.AnimationName).Append("Masha_idle1");
			var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			data.skeletonJSON = new TextAsset("{\"bones\":[{\"name\":\"root\"}],\"animations\":{" + string.Join(",", names.Select(n => "\"" + n + "\":{\"bones\":{\"root\":{\"rotate\":[{\"time\":2}]}}}")) + "}}");
			var skeleton = new GameObject("MashaSkeleton");
			skeleton.AddComponent<SkeletonAnimation>().skeletonDataAsset = data;
			Resources.Register("Test/MashaSkeleton", skeleton);
			var go = new GameObject("Masha");
			go.SetActive(false);
			var masha = go.AddComponent<MashaNewAnimator>();
			masha.avatarPlace = new GameObject("AvatarPlace").transform;
			masha.mashaSkeletonAnimationEasy = masha.mashaSkeletonAnimationNormal = masha.mashaSkeletonAnimationHard = skeleton;
			go.AddComponent<IdleCounter>();
			go.AddComponent<mm_Bee_counter>();
			go.AddComponent<AnimalCounter>();
			go.SetActive(true);
			return masha.avatarPlace.GetComponentInChildren<SkeletonAnimation>();
		}

		static void Tap(Vector3 world)
		{
			Input.PressMouse(ScreenOf(world));
			Run(0.04f);
			Input.ReleaseMouse();
			Run(0.04f);
		}

		/// <summary>No Unity message of the round threw.</summary>
		public override void Dispose() { Assert.Empty(EngineLoop.Errors.Select(e => e.ToString())); }

		static int Score { get { return Gameplay.Context.Score; } }
		static float TimeLeft { get { return Gameplay.Context.Time.TimerValue; } }

		[Fact]
		public void Round_TutorialUntilFirstTouch_PopupsAddScoreAndTime_BestScoreKeptAndShown()
		{
			Play("Butterflies");
			PlayerPrefs.SetInt("bestScore", 5);
			var rules = Rules<mm_basicGameRules>();
			var label = new GameObject("Score", typeof(TextMesh), typeof(mm_Score)).GetComponent<TextMesh>();
			Run(0.2f);
			Assert.True(rules.tutorialObject.activeSelf);
			Assert.False(Gameplay.IsPlaying);

			Tap(Vector3.zero);
			Assert.False(rules.tutorialObject.activeSelf);
			Assert.True(Gameplay.IsPlaying);
			rules.applyScoreChange(10, Vector3.zero);
			float left = TimeLeft;
			rules.applyTimeChange(5, Vector3.zero);
			Run(0.1f);
			Assert.Equal("10", label.text);
			Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text == "+10");
			Assert.True(TimeLeft > left + 4.8f);

			Gameplay.Finish();
			Run(0.1f);
			var best = new GameObject("Best", typeof(TextMesh));
			best.AddComponent<mm_BestScore>().prefix = "Best: ";
			Run(0.1f);
			Assert.Equal("Best: 10", best.GetComponent<TextMesh>().text);
		}

		[Fact]
		public void Butterflies_CollectedButterflyGivesItsRewardAsScoreOrTime()
		{
			Play("Butterflies");
			Rules<mm_basicGameRules>();
			Run(0.1f);
			Tap(Vector3.zero);
			mm_butterfly Butterfly(mm_butterfly.TButterfly type, int reward)
			{
				var b = new GameObject("Butterfly", typeof(Animator)).AddComponent<mm_butterfly>();
				b.butType = type;
				b.reward = reward;
				return b;
			}
			mm_butterfly plain = Butterfly(mm_butterfly.TButterfly.ordinary, 5), gold = Butterfly(mm_butterfly.TButterfly.gold, 50), clock = Butterfly(mm_butterfly.TButterfly.time, 5);
			Run(0.1f);
			plain.collectReward();
			gold.collectReward();
			float left = TimeLeft;
			clock.collectReward();
			Assert.Equal(55, Score);
			Assert.True(TimeLeft > left + 4.9f);
		}

		static GameObject Trigger(string name, float size, params Type[] components)
		{
			var go = new GameObject(name, components);
			var box = go.AddComponent<BoxCollider2D>();
			box.isTrigger = true;
			box.size = new Vector2(size, size);
			return go;
		}

		/// <summary>The next Random.Range(0, max) of the engine gives wanted.</summary>
		static void NextRandom(int max, int wanted)
		{
			for (int seed = 0; ; seed++)
			{
				UnityEngine.Random.InitState(seed);
				if (UnityEngine.Random.Range(0, max) == wanted) { UnityEngine.Random.InitState(seed); return; }
			}
		}

		/// <summary>The plane scene: rules with the apple, apple-set and obstacle prefabs, the plane low on the left.</summary>
		static mm_AirplaneGameRules PlaneScene(out mm_Penguin plane, out GameObject apple, out GameObject obstacle)
		{
			Masha();
			new GameObject("Sounds").AddComponent<AirPlaneSounds>();
			apple = Trigger("Apple", 20, typeof(SpriteRenderer), typeof(mm_Apple));
			apple.tag = "collectable";
			Resources.Register("Test/Apple", apple);
			obstacle = new GameObject("Obstacle", typeof(Rigidbody2D)) { tag = "obstacle" };
			obstacle.GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject root = obstacle;
			obstacle.AddComponent<mm_AirplaneObstacle>().obstacles = new[] { "web", "rock", "bees" }.Select(n =>
			{
				GameObject child = Trigger(n, 40);
				child.transform.SetParent(root.transform);
				child.SetActive(false);
				return child;
			}).ToArray();
			Resources.Register("Test/Obstacle", obstacle);
			var set = new GameObject("AppleSet", typeof(mm_AppleSkip));
			Resources.Register("Test/AppleSet", set);
			GameObject a = apple, o = obstacle;
			var rules = Rules<mm_AirplaneGameRules>(r =>
			{
				Set(r, "appleObject", a);
				Set(r, "appleSets", new[] { set });
				Set(r, "obstacleObject", o);
				Set(r, "minSpeed", 0.1f);
			});
			GameObject go = Trigger("Plane", 50, typeof(Rigidbody2D));
			go.GetComponent<Rigidbody2D>().isKinematic = true;
			go.transform.position = new Vector3(-300, -400, 0);
			plane = go.AddComponent<mm_Penguin>();
			Set(plane, "buttonUp", new GameObject("Up").AddComponent<UIButton>());
			Set(plane, "minAltitude", -400f);
			Set(plane, "maxAltitude", 300f);
			Set(plane, "maxThrottle", 5f);
			Set(plane, "throttleAccel", 10f);
			Run(0.1f);
			return rules;
		}

		[Fact]
		public void Plane_HoldClimbs_ApplesScoreTimeAndBoost_ObstaclesSlowOrStop_BombClears()
		{
			Play("Plane");
			mm_AirplaneGameRules rules = PlaneScene(out mm_Penguin plane, out GameObject apple, out GameObject obstacle);
			Input.PressMouse(ScreenOf(Vector3.zero));
			Run(0.5f);
			Assert.True(Gameplay.IsPlaying);
			float top = plane.transform.position.y;
			Assert.True(top > -380);
			Input.ReleaseMouse();
			Run(2f);
			Assert.True(plane.transform.position.y < top);

			GameObject Drop(GameObject prefab, Vector3 offset, mm_Apple.TApple type = mm_Apple.TApple.good)
			{
				GameObject o = Object.Instantiate(prefab, plane.transform.position + offset, Quaternion.identity);
				if (o.GetComponent<mm_Apple>()) o.GetComponent<mm_Apple>().appleType = type;
				Run(0.1f);
				return o;
			}
			int score = Score;
			Drop(apple, Vector3.zero);
			Assert.Equal(score + 1, Score);
			Drop(apple, Vector3.zero, mm_Apple.TApple.gold);
			Assert.Equal(score + 51, Score);
			float left = TimeLeft;
			Drop(apple, Vector3.zero, mm_Apple.TApple.time);
			Assert.True(TimeLeft > left + 4.8f);
			Drop(apple, Vector3.zero, mm_Apple.TApple.boost);
			Assert.InRange(rules.CurrentSpeed, 0.75f, 0.85f);

			NextRandom(3, 0);
			Drop(obstacle, Vector3.zero);
			Assert.True(rules.CurrentSpeed < 0.25f);
			Run(3f);
			NextRandom(3, 1);
			Drop(obstacle, Vector3.zero);
			Run(0.3f);
			Assert.Equal(0f, rules.CurrentSpeed);
			Input.PressMouse(ScreenOf(Vector3.zero));
			Run(1f);
			Input.ReleaseMouse();
			Assert.True(rules.CurrentSpeed > 0f);
			Drop(obstacle, new Vector3(600, 500, 0));
			GameObject near = Drop(apple, new Vector3(100, 100, 0)), far = Drop(apple, new Vector3(500, 100, 0));
			score = Score;
			float y = plane.transform.position.y;
			GameObject[] obstacles = GameObject.FindGameObjectsWithTag("obstacle");
			Assert.NotEmpty(obstacles);
			Drop(apple, Vector3.zero, mm_Apple.TApple.bomb);
			Assert.All(obstacles, o => Assert.True(o == null));
			Assert.True(Score > score);
			Assert.True(near.GetComponent<SpriteRenderer>().color.a < 1f);
			Assert.Equal(1f, far.GetComponent<SpriteRenderer>().color.a);
			Assert.True(plane.transform.position.y > y);

		}

		[Fact]
		public void Plane_ANewRoundDrawsItsFirstClockAppleFromZero()
		{
			Play("Plane");
			PlaneScene(out mm_Penguin plane, out GameObject apple, out GameObject obstacle);
			Tap(Vector3.zero);
			Run(14f);
			Assert.DoesNotContain(Object.FindObjectsOfType<mm_Apple>(), a => a.appleType == mm_Apple.TApple.time);

			RunGame("Plane");
			PlaneScene(out plane, out apple, out obstacle);
			Tap(Vector3.zero);
			for (int i = 0; i < 60; i++)
			{
				Run(0.1f);
				Assert.DoesNotContain(Object.FindObjectsOfType<mm_Apple>(), a => a.appleType == mm_Apple.TApple.time);
			}
		}

		static BezierSpline Spline(Transform parent, params Vector3[] points)
		{
			var go = new GameObject("Spline");
			if (parent != null) go.transform.SetParent(parent);
			var spline = go.AddComponent<BezierSpline>();
			spline.points = points;
			return spline;
		}

		static GameObject BeePrefab(string name, mm_beeTapper.beeEffects effect, int health, int reward)
		{
			var go = new GameObject(name, typeof(BoxCollider2D), typeof(TapGesture), typeof(SplineWalker));
			go.GetComponent<BoxCollider2D>().size = new Vector2(60, 60);
			go.GetComponent<SplineWalker>().duration = 10.5f;
			new GameObject("sprite", typeof(SpriteRenderer), typeof(Animator)).transform.SetParent(go.transform);
			var bee = go.AddComponent<mm_beeTapper>();
			bee.beeEffect = effect;
			bee.health = health;
			bee.reward = reward;
			Resources.Register("Test/" + name, go);
			return go;
		}

		/// <summary>The bees scene: rules with the four bee prefabs, a flight path to the barrel, the barrel's honey.</summary>
		static mm_BeesGameRules BeesScene(out BezierSpline path, out SpriteRenderer honey)
		{
			GameObject plain = BeePrefab("Bee", mm_beeTapper.beeEffects.score, 2, 10);
			GameObject gold = BeePrefab("GoldBee", mm_beeTapper.beeEffects.gold, 1, 50);
			GameObject time = BeePrefab("TimeBee", mm_beeTapper.beeEffects.time, 1, 5);
			GameObject tnt = BeePrefab("TntBee", mm_beeTapper.beeEffects.tnt, 1, 0);
			var rules = Rules<mm_BeesGameRules>(r =>
			{
				Set(r, "bees", new[] { plain });
				Set(r, "goldBee", gold);
				Set(r, "timeBee", time);
				Set(r, "boomBee", tnt);
				r.gameObject.AddComponent<mm_ran>().ranges = new[] { new mm_ran.TRange { name = "bee", value = 1 } };
			});
			var splines = new GameObject("Splines", typeof(mm_Splines));
			path = Spline(splines.transform, new Vector3(500, 300, 0), new Vector3(300, 300, 0), new Vector3(100, 0, 0), new Vector3(0, -200, 0));
			var barrel = new GameObject("Barrel").AddComponent<mm_barrel>();
			barrel.honey = honey = new GameObject("Honey", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			honey.transform.position = new Vector3(0, -250, 0);
			Run(0.1f);
			return rules;
		}

		[Fact]
		public void Bees_FollowSplines_TapsKillForScoreAndTime_TntKillsNear_LandingSinksHoney_TenKillsMakeMashaHappy()
		{
			Play("Bees");
			SkeletonAnimation masha = Masha();
			BeesScene(out BezierSpline path, out SpriteRenderer honey);
			Tap(new Vector3(-500, 300, 0));
			Run(1f);
			mm_beeTapper first = Object.FindObjectOfType<mm_beeTapper>();
			SplineWalker walker = first.GetComponent<SplineWalker>();
			Assert.InRange(walker.progress, 0.05f, 0.2f);
			Assert.True(Vector3.Distance(path.GetPoint(walker.progress), first.transform.position) < 1f);
			Tap(first.transform.position);
			Assert.Equal(0, Score);
			Tap(first.transform.position);
			Run(0.1f);
			Assert.Equal(10, Score);

			BezierSpline aside = Spline(null, new Vector3(-600, 300, 0), new Vector3(-600, 100, 0), new Vector3(-600, -100, 0), new Vector3(-600, -300, 0));
			mm_beeTapper Bee(string prefab, float progress)
			{
				var bee = Object.Instantiate(Resources.Load<GameObject>("Test/" + prefab)).GetComponent<mm_beeTapper>();
				bee.GetComponent<SplineWalker>().spline = aside;
				bee.GetComponent<SplineWalker>().progress = progress;
				bee.health = 1;
				return bee;
			}
			mm_beeTapper[] nine = Enumerable.Range(0, 9).Select(i => Bee("Bee", 0.1f * i)).ToArray();
			Run(0.1f);
			foreach (mm_beeTapper bee in nine.Take(8)) Tap(bee.transform.position);
			Assert.Equal(90, Score);
			Assert.DoesNotContain("funny", masha.AnimationName ?? "");
			Tap(nine[8].transform.position);
			Assert.Contains("funny", masha.AnimationName);

			mm_beeTapper clock = Bee("TimeBee", 0.5f);
			Run(0.1f);
			float left = TimeLeft;
			Tap(clock.transform.position);
			Assert.True(TimeLeft > left + 4.8f);
			mm_beeTapper[] near = { Bee("Bee", 0.3f), Bee("Bee", 0.5f) };
			mm_beeTapper tnt = Bee("TntBee", 0.4f), far = Bee("Bee", 0f);
			far.GetComponent<SplineWalker>().spline = path;
			Run(0.1f);
			Tap(tnt.transform.position);
			Run(0.1f);
			Assert.False(near[0] || near[1] || tnt);
			Assert.True(far);

			float honeyY = honey.transform.position.y;
			mm_beeTapper lander = Object.Instantiate(Resources.Load<GameObject>("Test/Bee")).GetComponent<mm_beeTapper>();
			lander.GetComponent<SplineWalker>().spline = path;
			lander.GetComponent<SplineWalker>().progress = 0.98f;
			Run(1f);
			Assert.True(lander.beeLanded);
			Assert.True(honey.transform.position.y < honeyY);
		}

		[Fact]
		public void Bees_SpawnRateRampsOverTheWholeDifficultyTime()
		{
			Play("Bees");
			Masha();
			BeesScene(out BezierSpline path, out SpriteRenderer honey);
			Tap(new Vector3(-500, 300, 0));
			var seen = new System.Collections.Generic.HashSet<mm_beeTapper>();
			for (int i = 0; i < 200; i++)
			{
				Run(0.1f);
				seen.UnionWith(Object.FindObjectsOfType<mm_beeTapper>());
			}
			Assert.InRange(seen.Count, 13, 15);
		}

		static void Swipe(Vector3 from, float dx)
		{
			Vector2 at = ScreenOf(from);
			Input.PressMouse(at);
			Run(0.02f);
			Input.SetMousePosition(at + new Vector2(dx, 0));
			Run(0.02f);
			Input.ReleaseMouse();
			Run(0.02f);
		}

		[Fact]
		public void Logs_SwipesSendLogsToTheFireOrTheBear_ScoreBonusesTime_FireGrowsAndDiesDown()
		{
			Play("Logs");
			var settings = (CYTEBEX.ValnoRio.Logs.LogsGameParameters)Gameplay.Context.Game.GetSpecificParams();
			settings.maxLogsInBox = 1;
			settings.logsCountTo = 1;
			Masha();
			Animator fire = new GameObject("Fire", typeof(Animator)).GetComponent<Animator>();
			fire.transform.position = new Vector3(-300, -500, 0);
			var bear = new GameObject("Bear");
			bear.transform.position = new Vector3(300, -500, 0);
			new GameObject("FireLogsCounter", typeof(TextMesh));
			new GameObject("BearLogsCounter", typeof(TextMesh));
			var log = new GameObject("Log", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(MetaGesture));
			log.GetComponent<BoxCollider2D>().size = new Vector2(100, 40);
			log.AddComponent<mm_Log>().logObjects = new[] { "good", "bad", "time", "gold" }.Select(n =>
			{
				var look = new GameObject(n, typeof(SpriteRenderer));
				look.transform.SetParent(log.transform);
				return look;
			}).ToArray();
			Resources.Register("Test/Log", log);
			Rules<mm_LogsGameRules>(r =>
			{
				Set(r, "fireObject", fire.gameObject);
				Set(r, "bearObject", bear);
				Set(r, "logs", new[] { log });
				r.fireAnimator = fire;
			});
			Run(0.1f);
			Tap(new Vector3(-500, 300, 0));

			int expected = 0, good = 0;
			for (int n = 1; n <= 30; n++)
			{
				mm_Log falling = null;
				for (int i = 0; i < 60 && (falling = Object.FindObjectOfType<mm_Log>()) == null; i++) Run(0.05f);
				Run(0.04f);
				mm_Log.TLogType type = falling.logType;
				Assert.Equal(n == 25 ? mm_Log.TLogType.time : n == 30 ? mm_Log.TLogType.gold : type, type);
				float left = TimeLeft;
				Swipe(falling.transform.position, type == mm_Log.TLogType.bad ? -40 : 40);
				for (int i = 0; i < 60 && falling; i++) Run(0.05f);
				Assert.False(falling);
				if (type == mm_Log.TLogType.time) Assert.True(TimeLeft > left + 3f);
				expected += type == mm_Log.TLogType.gold ? 50 : type == mm_Log.TLogType.time ? 0 : 10;
				if (type == mm_Log.TLogType.good && ++good % 6 == 0) expected += 50;
				Assert.Equal(expected, Score);
			}
			Assert.True(good >= 6);

			// A bad log thrown to the bear costs five seconds and no score.
			settings.goodRatio = 0;
			mm_Log bad = null;
			for (int i = 0; i < 60 && (bad = Object.FindObjectOfType<mm_Log>()) == null; i++) Run(0.05f);
			Run(0.04f);
			float before = TimeLeft;
			Swipe(bad.transform.position, 40);
			for (int i = 0; i < 60 && bad; i++) Run(0.05f);
			Assert.InRange(before - TimeLeft, 5f, 9f);
			Assert.Equal(expected, Score);
			Assert.Equal("state_02", fire.Triggers.First());
			Assert.Contains(fire.Triggers.Zip(fire.Triggers.Skip(1)), step => string.CompareOrdinal(step.Second, step.First) < 0);
		}

		[Fact]
		public void River_SwipesAndButtonsChangeLane_PickupsScoreTimeAndSpeed_EasyLaundryIsHares()
		{
			Play("River");
			Masha();
			Sprite[] art = { Resources.Load<Sprite>("Test/Art") };
			GameObject item = Trigger("RiverObject", 60, typeof(mm_riverObject));
			new GameObject("look", typeof(SpriteRenderer)).transform.SetParent(item.transform);
			var river = item.GetComponent<mm_riverObject>();
			river.time = river.honey = river.obstacle = river.speedBonus = art;
			river.animals = new[] { LaundryType.Hare, LaundryType.Squirrel, LaundryType.Hedgehog }.Select(t => new Laundry { type = t, Sprites = art }).ToArray();
			Resources.Register("Test/RiverObject", item);
			GameObject bear = Trigger("Bear", 80, typeof(Rigidbody2D), typeof(mm_Bear));
			bear.GetComponent<Rigidbody2D>().isKinematic = true;
			bear.transform.position = new Vector3(-400, 0, 0);
			var rules = Rules<mm_riverGameRules>(r =>
			{
				r.lanes = new[] { -200f, 0f, 200f };
				r.riverObject = item;
			});
			mm_riverButton Button(bool up, float y)
			{
				var b = new GameObject("Button", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TapGesture));
				b.GetComponent<BoxCollider2D>().size = new Vector2(80, 80);
				b.transform.position = new Vector3(500, y, 0);
				mm_riverButton button = b.AddComponent<mm_riverButton>();
				button.up = up;
				return button;
			}
			mm_riverButton down = Button(false, -250);
			Run(0.1f);
			Tap(new Vector3(0, 300, 0));
			Run(1f);
			Assert.Equal(0f, bear.transform.position.y, 1);

			Vector2 at = ScreenOf(new Vector3(0, 100, 0));
			Input.PressMouse(at);
			Run(0.04f);
			Input.SetMousePosition(at + new Vector2(0, 60));
			Run(0.04f);
			Input.ReleaseMouse();
			Run(1f);
			Assert.Equal(2, rules.lane);
			Assert.Equal(200f, bear.transform.position.y, 0);
			Tap(down.transform.position);
			Run(1f);
			Assert.Equal(1, rules.lane);
			Assert.Equal(0f, bear.transform.position.y, 0);

			mm_riverObject Drop(mm_riverObject.TRiverObjectType type)
			{
				var o = Object.Instantiate(item, bear.transform.position, Quaternion.identity).GetComponent<mm_riverObject>();
				o.Init(type);
				Run(0.1f);
				return o;
			}
			for (int i = 1; i <= 4; i++)
			{
				Assert.Equal(1, Drop(mm_riverObject.TRiverObjectType.laundry).CurrentLaundryIndex);
				Assert.Equal(5 * i, Score);
			}
			Drop(mm_riverObject.TRiverObjectType.honey);
			Assert.Equal(70, Score);
			float left = TimeLeft;
			Drop(mm_riverObject.TRiverObjectType.time);
			Assert.True(TimeLeft > left + 4.8f);
			Drop(mm_riverObject.TRiverObjectType.speedBonus);
			Assert.True(rules.CurrentSpeed > 0.4f);
			Drop(mm_riverObject.TRiverObjectType.obstacle);
			Assert.True(rules.CurrentSpeed < 0.2f);
		}

		static GameObject Tappable(string name, float size, params Type[] components)
		{
			var go = new GameObject(name, typeof(BoxCollider2D), typeof(TapGesture));
			go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
			new GameObject("look", typeof(SpriteRenderer)).transform.SetParent(go.transform);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>The photo hunt scene: five hiding spots in a row, the given animals, squirrel spots, viewfinder, flash and Masha's picture.</summary>
		static mm_PhotohuntGameRules PhotoScene(out h_photoHuntMasha picture, out SpriteRenderer frame, params mm_photoAnimal.eAnimal[] kinds)
		{
			mm_photoAnimal[] animals = kinds.Select(k =>
			{
				GameObject go = Tappable(k.ToString(), 80, typeof(mm_photoAnimal));
				go.GetComponent<mm_photoAnimal>().animalType = k;
				Set(go.GetComponent<mm_photoAnimal>(), "timeReward", 3f);
				Resources.Register("Test/Animal/" + k, go);
				return go.GetComponent<mm_photoAnimal>();
			}).ToArray();
			mm_hidingSpot[] spots = Enumerable.Range(0, 5).Select(i =>
			{
				var spot = new GameObject("Spot" + i).AddComponent<mm_hidingSpot>();
				spot.transform.position = new Vector3(-400 + 200 * i, -200, 0);
				var target = new GameObject("Out").transform;
				target.position = spot.transform.position + Vector3.up * 100;
				Set(spot, "target", target);
				return spot;
			}).ToArray();
			GameObject squirrel = Tappable("Squirrel", 80, typeof(mm_photoHuntSquirrel));
			Resources.Register("Test/Squirrel", squirrel);
			var squirrelSpot = new GameObject("SquirrelSpot").AddComponent<mm_squirrelSpot>();
			squirrelSpot.transform.position = new Vector3(0, 250, 0);
			var finder = new GameObject("Viewfinder", typeof(SpriteRenderer)).AddComponent<mm_viewFinder>();
			foreach (string f in new[] { "frame_norm", "frame_good", "frame_bad" }) Set(finder, f, Resources.Load<Sprite>("Test/" + f));
			var flash = new GameObject("Flash", typeof(SpriteRenderer)).AddComponent<mm_photoFlash>();
			var rules = Rules<mm_PhotohuntGameRules>(r =>
			{
				Set(r, "flash", flash);
				Set(r, "animals", animals);
				Set(r, "animalsSpots", spots);
				Set(r, "squirrel", squirrel.GetComponent<mm_photoHuntSquirrel>());
				Set(r, "squirrelSpots", new[] { squirrelSpot });
			});
			var show = new GameObject("Picture", typeof(Animator));
			show.GetComponent<Animator>().SetStateTag("Ready", "ready");
			picture = show.AddComponent<h_photoHuntMasha>();
			picture.image = new GameObject("Image", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			picture.imageBlur = new GameObject("Blur", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			foreach (var field in typeof(h_photoHuntMasha).GetFields().Where(f => f.FieldType == typeof(Sprite))) field.SetValue(picture, Resources.Load<Sprite>("Test/" + field.Name));
			frame = finder.GetComponent<SpriteRenderer>();
			Run(0.1f);
			Tap(new Vector3(0, -330, 0));
			Run(0.5f);
			return rules;
		}

		/// <summary>Masha's picture comes up (its animator reaches the ready state) and shows the animal to find.</summary>
		static mm_photoAnimal.eAnimal AskForPicture(h_photoHuntMasha picture)
		{
			Animator anim = picture.GetComponent<Animator>();
			anim.Play("Ready");
			Run(0.02f);
			anim.Play("Shown");
			Assert.Contains("show", anim.Triggers);
			return picture.animalType;
		}

		[Fact]
		public void Photohunt_AnimalsComeOut_TheWantedOneIsPhotographed_AWrongOneShowsTheBadFrame_SquirrelsGiveTimeOrCandy()
		{
			Play("Photohunt");
			SkeletonAnimation masha = Masha();
			mm_PhotohuntGameRules rules = PhotoScene(out h_photoHuntMasha picture, out SpriteRenderer frame,
				mm_photoAnimal.eAnimal.bear, mm_photoAnimal.eAnimal.hare, mm_photoAnimal.eAnimal.wolf, mm_photoAnimal.eAnimal.penguin, mm_photoAnimal.eAnimal.clockBear);
			mm_photoAnimal[] shown = Object.FindObjectsOfType<mm_photoAnimal>();
			Assert.Equal(2, shown.Length);
			Assert.All(shown, a => Assert.Equal(a.transform.parent.position.y + 100, a.transform.position.y, 1));

			mm_photoAnimal.eAnimal wanted = AskForPicture(picture);
			mm_photoAnimal right = shown.First(a => a.animalType == wanted), wrong = shown.First(a => a != right);
			Tap(wrong.transform.position);
			Run(0.5f);
			Assert.Equal("frame_bad", frame.sprite.name);
			Assert.Contains("sad", masha.AnimationName);
			Assert.Equal(0, Score);
			Run(0.5f);
			float left = TimeLeft;
			Tap(right.transform.position);
			Run(0.5f);
			Assert.Equal("frame_good", frame.sprite.name);
			Assert.Equal(10, Score);
			Assert.True(TimeLeft > left + 2f);
			Run(0.5f);
			Assert.False(right);

			float[] timers = Object.FindObjectsOfType<mm_photoAnimal>().Select(a => a.activeTimer).ToArray();
			Assert.NotEmpty(timers);
			h_photoHuntMasha.ShowPicture(mm_photoAnimal.eAnimal.squirrel);
			Assert.Equal(mm_photoAnimal.eAnimal.squirrel, picture.animalType);
			Assert.Equal(timers, Object.FindObjectsOfType<mm_photoAnimal>().Select(a => a.activeTimer));
			var squirrel = Resources.Load<GameObject>("Test/Squirrel");
			foreach (bool clock in new[] { true, false })
			{
				var one = Object.Instantiate(squirrel).GetComponent<mm_photoHuntSquirrel>();
				one.clock = clock;
				one.ShowAnimal(Object.FindObjectOfType<mm_squirrelSpot>());
				Run(0.5f);
				left = TimeLeft;
				Tap(one.transform.position);
				Assert.False(one);
				if (clock) Assert.True(TimeLeft > left + 4.8f);
				else Assert.Equal(60, Score);
			}
		}

		[Fact]
		public void Photohunt_ThePigAndTigerPicturesShowTheirBlurredSprites()
		{
			Play("Photohunt");
			Masha();
			PhotoScene(out h_photoHuntMasha picture, out SpriteRenderer frame, mm_photoAnimal.eAnimal.pig, mm_photoAnimal.eAnimal.tiger);
			foreach (mm_photoAnimal.eAnimal kind in new[] { mm_photoAnimal.eAnimal.pig, mm_photoAnimal.eAnimal.tiger })
			{
				Object.Destroy(Object.FindObjectsOfType<mm_photoAnimal>().First(a => a.animalType != kind).gameObject);
				Run(0.02f);
				Assert.Equal(kind, AskForPicture(picture));
				Assert.Equal(kind + "Blur", picture.imageBlur.sprite.name);
				Run(6f);
			}
		}

		[Fact]
		public void LoaderShell_StartAndLoadButtonsLoadTheirScenes()
		{
			Application.LoadLevel("menu");
			Run(0.1f);
			var go = new GameObject("Main", typeof(AudioSource), typeof(Animator));
			Animator fade = go.GetComponent<Animator>();
			fade.SetStateTag("Done", "done");
			fade.SetStateTag("Faded", "faded");
			fade.Play("FadingIn");
			go.AddComponent<mm_main>();
			Run(0.1f);
			Input.PressKey(KeyCode.Space);
			Run(0.1f);
			Assert.DoesNotContain("fadeout", fade.Triggers);
			fade.Play("Done");
			Run(0.1f);
			Assert.Contains("fadeout", fade.Triggers);
			Assert.Equal("menu", EngineLoop.ActiveSceneName);
			fade.Play("Faded");
			Run(0.1f);
			Assert.Equal("game", EngineLoop.ActiveSceneName);
			Assert.Contains("fadein", fade.Triggers);

			var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
			cam.GetComponent<Camera>().orthographicSize = 360;
			new GameObject("TouchScript", typeof(TouchScript.TouchManager));
			var button = new GameObject("Play", typeof(BoxCollider2D), typeof(TapGesture));
			button.transform.localScale = new Vector3(100, 100, 1);
			new GameObject("sprite", typeof(Animator)).transform.SetParent(button.transform);
			button.AddComponent<mm_LoadGameButton>().nextScene = "Bees";
			Run(0.1f);
			Tap(Vector3.zero);
			Run(0.1f);
			Assert.Equal("Bees", EngineLoop.ActiveSceneName);
		}
	}
}
