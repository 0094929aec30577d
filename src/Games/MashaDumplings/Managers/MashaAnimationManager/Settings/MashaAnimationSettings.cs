/*
 * Maps each MashaAnimationType to the Spine animation name that MashaAnimationManager plays for
 * it, using a serialized array searched linearly.
 */
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.Managers.Settings;
using Games.MashaBerries.Types;
using UnityEngine;
using System.Linq;
using System;

namespace Games.MashaDumplings.Managers.MashaAnimationManager.Settings
{
	public class MashaAnimationSettings : SettingsBase
	{
		[SerializeField]
		private MashaAnimationSettingsHolder[] mashaAnimationSettings;

		public MashaAnimationSettings() { }

		protected override void InitializeInherit(GameEngineToken token)
		{

		}

		public MashaAnimationSettingsHolder GetMashaAnimation(MashaAnimationType mashaAnimationType)
		{
			// When types repeat, the first entry wins; a type with no entry gives null.
			return mashaAnimationSettings.FirstOrDefault(animationSetting => animationSetting.mashaAnimationType == mashaAnimationType);
		}

		[Serializable]
		public class MashaAnimationSettingsHolder
		{
			public string animationName;
			public MashaAnimationType mashaAnimationType;
			public MusicType musicType;
		}
	}
}
