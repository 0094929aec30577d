using System.Linq;
using Project;
using Project.Controllers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The small scene components of the root: a sound hook, the language switcher, the difficulty switcher.</summary>
	public class RootFilesTests : TestBase
	{
		[Fact]
		public void ButtonSounds_TapPlaysTheScenesSound_NotWithSoundOff()
		{
			StartApp();
			SoundManager.Instance.PlaySound("tap");
			App.Navigate(Resources.Load<NavigationInfo>("Navigation/Main"));
			Run(1f);
			SoundManager sounds = new GameObject("SoundManager").AddComponent<SoundManager>();
			Set(sounds, "actionSounds", new[] { new SceneActionSounds { ActionName = "tap", VoiceIds = new int[0], SfxVoice = new int[0], Sfx = new[] { 0 } } });
			AudioClip clip = new AudioClip();
			Set(sounds, "clips", new[] { clip });
			GameObject button = new GameObject("Button");
			button.AddComponent<ButtonSounds>().ActionName = "tap";
			Run(0.1f);

			UICamera.Click(button);
			SoundManager.Instance.MuteSound(true);
			UICamera.Click(button);

			Assert.Single(sounds.GetComponents<AudioSource>().SelectMany(s => s.PlayedOneShots), clip);
		}

		[Fact]
		public void LocalizationObjectsSwitcher_ShowsOnlyTheCurrentLanguagesObjects()
		{
			LocalizationController.ChangeLanguage("ru", true);
			GameObject en = new GameObject("Logo en"), ru = new GameObject("Logo ru");
			GameObject go = new GameObject("Logos");
			go.SetActive(false);
			Set(go.AddComponent<LocalizationObjectsSwitcher>(), "items", new[]
			{
				new LocalizationObjectsSwitcher.LocalizationObjectContainer { langCode = "en", gameObject = en },
				new LocalizationObjectsSwitcher.LocalizationObjectContainer { langCode = "ru", gameObject = ru },
			});
			go.SetActive(true);
			Run(0.1f);
			Assert.True(ru.activeSelf);
			Assert.False(en.activeSelf);

			LocalizationController.ChangeLanguage("en", true);

			Assert.True(en.activeSelf);
			Assert.False(ru.activeSelf);
		}

		[Fact]
		public void DifficultSwitcher_ButtonCyclesTheDifficultyAndShowsIt()
		{
			StartApp();
			App.ChangeDifficulty(DifficultyMode.Normal);
			GameObject go = new GameObject("Difficulty");
			DifficultSwitcher switcher = go.AddComponent<DifficultSwitcher>();
			switcher.label = go.AddComponent<UILabel>();
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(switcher, "SwitchToNextLevel"));
			Run(0.1f);
			Assert.Equal("NORMAL", switcher.label.text);

			UICamera.Click(go);
			Assert.Equal(DifficultyMode.Hard, App.CurrentDifficulty);
			Assert.Equal("HARD", switcher.label.text);
			UICamera.Click(go);
			Assert.Equal(DifficultyMode.Easy, App.CurrentDifficulty);
			Assert.Equal("EASY", switcher.label.text);
		}
	}
}
