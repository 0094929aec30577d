/*
 * Each frame, shows the pause panel and hides the button and text panels while the game is paused,
 * and does the reverse while it is playing. If both flags are set, the playing layout wins because
 * it is applied second. If neither is set, the panels keep their last state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Games.ZenvotoMusic
{
    public class CanvasInterface : MonoBehaviour
    {
        [SerializeField] private GameObject pausePanel;
        [SerializeField] private GameObject uiBtnsPanel;
        [SerializeField] private GameObject uiTextPanel;

        void Update()
        {
            if (Project.Gameplay.Paused)
            {
                pausePanel.SetActive(true);
                uiBtnsPanel.SetActive(false);
                uiTextPanel.SetActive(false);
            }

            if (Project.Gameplay.IsPlaying)
            {
                pausePanel.SetActive(false);
                uiBtnsPanel.SetActive(true);
                uiTextPanel.SetActive(true);
            }
        }
    }
}
