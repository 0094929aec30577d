using UnityEngine;

namespace Project.GameSettings
{
	public class GameDifficultySettingsBase : ScriptableObject
	{
		public virtual GameParametersBase GetCurrentSettings()
		{
			return null;
		}
	}
}
