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
			App.RunGame(Project.Game.LoadByGameId(gameId), true, false);
			for (int i = 0; i < 50 && EngineLoop.ActiveSceneName != gameId; i++) Run(0.1f);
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
			data.skeletonJSON = new TextAsset("{\"bones\":[{\"name\":\"root\"}],\"animations\":{" + string.Join(",", names.Select(n => "\"" + n + "\":{}")) + "}}");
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

		[Fact]
		public void LoaderShell_StartAndLoadButtonsLoadTheirScenes()
		{
			Application.LoadLevel("menu");
			Run(0.1f);
			var go = new GameObject("Main", typeof(AudioSource), typeof(Animator));
			Animator fade = go.GetComponent<Animator>();
			fade.SetStateTag("Done", "done");
			fade.SetStateTag("Faded", "faded");
			fade.Play("Done");
			go.AddComponent<mm_main>();
			Run(0.1f);
			Input.PressKey(KeyCode.Space);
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
