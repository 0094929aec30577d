/*
 * Inspector toggles for showing the help and pause buttons, the timer and the score.
 */
using UnityEngine;

namespace Project
{
	public class GameUISettings : MonoBehaviour
	{
		public bool showHelpButton;

		[Header("Buttons")]
		public bool showPauseButton = true;

		[Header("HUD")]
		public bool showTimer = true;
		public bool showScore = true;
	}
}
