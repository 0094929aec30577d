/*
 * Maps MusicType values to audio clips through an inspector-configured array.
 */
using System;
using System.Linq;
using UnityEngine;

using Games.MashaBerries.Managers.Settings;
using Games.MashaBerries.Types;

namespace Games.MashaBerries.Managers.MusicManager.Settings
{
	public class MusicSettings : SettingsBase
	{
		[Serializable]
		class SoundSettings
		{
			[SerializeField] internal string caption;
			[SerializeField] internal Games.MashaBerries.Types.MusicType musicType;
			[SerializeField] internal AudioClip audio;
		}

		[SerializeField] private SoundSettings[] soundSettings;

		protected override void InitializeInherit(SettingsBase key)
		{
		}

		/// <summary>
		/// The first entry with the requested type wins; an unlisted type gives a null clip rather
		/// than an exception.
		/// </summary>
		public AudioClip GetAudioClip(Games.MashaBerries.Types.MusicType musicType)
		{
			var soundSetting = this.soundSettings.FirstOrDefault(soundSetting2 => soundSetting2.musicType == musicType);

			return soundSetting != null ? soundSetting.audio : null;
		}
	}
}
