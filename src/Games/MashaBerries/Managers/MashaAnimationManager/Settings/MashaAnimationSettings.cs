/*
 * Holds the inspector-configured table that links each animation type to its Spine animation name,
 * and returns the first row that matches a requested type.
 */
using System;
using System.Linq;
using UnityEngine;

using Games.MashaBerries.Managers.Settings;
using Games.MashaBerries.Types;

namespace Games.MashaBerries.Managers.MashaAnimationManager.Settings
{
	public class MashaAnimationSettings : SettingsBase
	{
		[Serializable]
		public class MashaAnimationSettingsHolder
		{
			public string animationName;
			public Games.MashaBerries.Types.MashaAnimationType mashaAnimationType;
			public Games.MashaBerries.Types.MusicType musicType;
		}

		[SerializeField] private MashaAnimationSettingsHolder[] mashaAnimationSettings;

		protected override void InitializeInherit(SettingsBase key)
		{
		}

		public MashaAnimationSettingsHolder GetMashaAnimation(Games.MashaBerries.Types.MashaAnimationType mashaAnimationType)
		{
			// The first matching row wins when a type appears more than once; no match returns
			// null.
			return this.mashaAnimationSettings.FirstOrDefault(animationSetting => animationSetting.mashaAnimationType == mashaAnimationType);
		}
	}
}
