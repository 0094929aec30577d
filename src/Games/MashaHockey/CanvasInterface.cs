/*
 * Each frame, switches between the pause, game-end and in-game UI panels based on the gameplay
 * flags and the hockey game state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Project;

namespace Games.MashaHockey
{
	public class CanvasInterface: MonoBehaviour
	{
		[SerializeField]
		private GameObject pausePanel;
		[SerializeField]
		private GameObject gameEndPanel;
		[SerializeField]
		private GameObject uiPanel;

		void Update()
		{
			// Outside the tutorial a pause shows the pause panel; during the tutorial the next
			// block hides all three panels instead.
			if(!ObjectRiferences.gamaeManager.GetStateGame().Equals(StateGame.TUTORIAL) && Gameplay.Paused)
			{
				pausePanel.SetActive(true);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(false);
			}			

			if(ObjectRiferences.gamaeManager.GetStateGame().Equals(StateGame.TUTORIAL) && Gameplay.Paused)
			{
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(false);
			}

			// The checks run in order, so if several flags are set the later block wins; for
			// example Finished overrides IsPlaying.
			if(Gameplay.IsPlaying)
			{
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(false);
				uiPanel.SetActive(true);
			}
			if(Gameplay.Finished)
			{
				pausePanel.SetActive(false);
				gameEndPanel.SetActive(true);	
				uiPanel.SetActive(false);
			}
		}
	}
}
