/*
 * Per-difficulty tuning for the logs game, serializable so the difficulty settings can hold an
 * inspector-edited copy for each mode.
 */
using UnityEngine;
using System;

using Project;
using Project.GameSettings;

namespace CYTEBEX.ValnoRio.Logs {
	[Serializable]
	public class LogsGameParameters : GameParametersBase
	{
		public float sawingSpeed;
		public float goodRatio;
		public float badRatio;
		public int maxLogsInBox;
		public float fallSpeed;
		public int logsCountFrom;
		public int logsCountTo;
	}
}
