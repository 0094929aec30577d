/*
 * Per-difficulty airplane tuning. The airplane rules draw obstacle delays between
 * obstacleTimerFrom and obstacleTimerTo, and scale speed and boosts by speedMultiplier, boost and
 * boostTime.
 */
using UnityEngine;
using System;

using Project;
using Project.GameSettings;

namespace CYTEBEX.ValnoRio.Plane {
	[Serializable]
	public class PlaneGameParameters : GameParametersBase
	{
		public float obstacleTimerFrom;
		public float obstacleTimerTo;
		public float speedMultiplier;
		public float gravity;
		public float boost;
		public float boostTime;
		public float boostDelayFrom;
		public float boostDelayTo;
		public float timeDelayFrom;
		public float timeDelayTo;
		public float candyDelayFrom;
		public float candyDelayTo;
	}
}
