/*
 * Shows the running score through a ScoreView. The view is taken from the field or found among the
 * children. It starts at 0 and is refreshed every frame only while the game is playing. If the
 * current difficulty does not show score, the object deactivates itself, which also stops its
 * Update.
 */
using UnityEngine;
using Project.Views;

namespace Project.HUD
{
    public class GameScoreHUD : HUDBehaviour
    {
        [SerializeField]
        private ScoreView view = null;
        
        void Start()
        {
            if (view == null)
            {
                view = GetComponentInChildren<ScoreView>();
			}

            UpdateLabel(0);
            if (!Gameplay.Context.Game.GetCurrentDiffucultyParameters().showScore)
            {
                gameObject.SetActive(false);
            }
		}
		
		void UpdateLabel(int score) 
		{
			if (view != null) 
			{
				view.SetScore(score);
			}
		}

        void Update()
        {
            if (!Gameplay.IsPlaying) return;
            UpdateLabel(Gameplay.Context.Score);
        }
    }
}
