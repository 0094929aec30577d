/*
 * Plays game music and character voice clips through a growing pool of AudioSource components on
 * the engine's GameObject. Each play request takes the first source that is not playing, or adds a
 * new component when all are busy, then sets the clip and the loop flag. Voice clips come from a
 * MashaVoice object loaded during initialization, and music clips come from MusicSettings by
 * MusicType. Stop calls find sources by their clip, and destroying the manager destroys every
 * pooled component.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Games.MashaBerries.Managers.MusicManager.Settings;
using Games.MashaBerries.Types;

using Project.Avatars.Masha;

namespace Games.MashaBerries.GameEngine.Managers.MusicManager
{
	public class MusicManager : ManagerBase
	{
		private Games.MashaBerries.Managers.MusicManager.Settings.MusicSettings musicSettings;
		/// <summary>
		/// Sources are appended and never removed before DestroyInherit.
		/// </summary>
		private List<AudioSource> audioSources;

		private MashaVoice _mashaVoice;

		public MusicManager()
		{
		}

		protected override void InitializeInherit(GameEngineToken token)
		{
			this.audioSources = new List<AudioSource>();
			this.musicSettings = GameEngine.GetInstance().GetSettings<Games.MashaBerries.Managers.MusicManager.Settings.MusicSettings>();

			// Loaded once here; a voice clip is taken from it on each play.
			_mashaVoice = new MashaVoice("Berries");
			_mashaVoice.Load();
		}

		protected override void StartInherit(GameEngineToken token)
		{
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{
		}

		protected override void DestroyInherit(GameEngineToken token)
		{
			_mashaVoice = null;

			foreach (var audioSource in this.audioSources)
			{
				// Destroys each pooled component on the engine's GameObject.
				Object.Destroy(audioSource);
			}
		}

		/// <summary>
		/// Plays the voice clip for an animation type without looping; a type with no voice mapping
		/// gives a null clip.
		/// </summary>
		public void PlayMashaSoundAudioClip(Games.MashaBerries.Types.MashaAnimationType mashaAnimationType)
		{
			var audioClip = this.GetMashaSoundAudioClip(mashaAnimationType);
			var audioSource = this.GetAudioSource();

			audioSource.clip = audioClip;
			audioSource.loop = false;
			audioSource.Play();
		}

		public void AudioPlay(Games.MashaBerries.Types.MusicType musicType, bool loop)
		{
			var audioClip = this.musicSettings.GetAudioClip(musicType);
			var audioSource = this.GetAudioSource();

			audioSource.clip = audioClip;
			audioSource.loop = loop;
			audioSource.Play();
		}

		/// <summary>
		/// Stops only the first source holding that clip; when none matches, FirstOrDefault gives
		/// null and Unity's bool conversion skips the Stop.
		/// </summary>
		public void AudioStop(Games.MashaBerries.Types.MusicType musicType)
		{
			var audioClip = this.musicSettings.GetAudioClip(musicType);
			var audioSource = this.audioSources.FirstOrDefault(source => source.clip == audioClip);

			if (audioSource)
			{
				audioSource.Stop();
			}
		}

		/// <summary>
		/// Background music is paused rather than stopped, so its playback position is kept; every
		/// other playing source is stopped.
		/// </summary>
		public void AudioStopAll()
		{
			AudioClip bgClip = this.musicSettings.GetAudioClip(Games.MashaBerries.Types.MusicType.BackgroundMusic);

			foreach (var audioSource in this.audioSources)
			{
				if (audioSource.isPlaying)
				{
					if (audioSource.clip == bgClip)
					{
						audioSource.Pause();
					}
					else
					{
						audioSource.Stop();
					}
				}
			}
		}

		/// <summary>
		/// A source counts as free when isPlaying is false. Example: with two pooled sources both
		/// playing, a third request adds and pools a third source.
		/// </summary>
		private AudioSource GetAudioSource()
		{
			foreach (var audioSource in this.audioSources)
			{
				if (audioSource.isPlaying == false)
				{
					return audioSource;
				}
			}

			var newAudioSource = GameEngine.GetInstance().GetGameObject().AddComponent<AudioSource>();
			this.audioSources.Add(newAudioSource);

			return newAudioSource;
		}

		/// <summary>
		/// Maps each Funny, Idle and Sad type to its sound group in MashaVoice and takes a clip
		/// with GetSound; None or any unlisted type returns null.
		/// </summary>
		private AudioClip GetMashaSoundAudioClip(Games.MashaBerries.Types.MashaAnimationType mashaAnimationType)
		{
			switch (mashaAnimationType)
			{
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny1: return _mashaVoice.mashaFunnySounds1.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny2: return _mashaVoice.mashaFunnySounds2.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny3: return _mashaVoice.mashaFunnySounds3.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaFunny4: return _mashaVoice.mashaFunnySounds4.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle1: return _mashaVoice.mashaIdleSounds1.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle2: return _mashaVoice.mashaIdleSounds2.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle3: return _mashaVoice.mashaIdleSounds3.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaIdle4: return _mashaVoice.mashaIdleSounds4.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad1: return _mashaVoice.mashaSadSounds1.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad2: return _mashaVoice.mashaSadSounds2.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad3: return _mashaVoice.mashaSadSounds3.GetSound();
				case Games.MashaBerries.Types.MashaAnimationType.MashaSad4: return _mashaVoice.mashaSadSounds4.GetSound();
				default: return null;
			}
		}
	}
}
