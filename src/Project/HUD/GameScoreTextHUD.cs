/*
 * Mirrors the score HUD for a text-based ScoreViewText. It starts at 0 and shows
 * Gameplay.Context.Score each frame while playing. It hides itself when the current difficulty's
 * showScore is false.
 */
using UnityEngine;
using Project.Views;

namespace Project.HUD
{
    public class GameScoreTextHUD : HUDBehaviour
    {
        [SerializeField]
        private ScoreViewText view = null;

        void Start()
        {
            if (view == null)
            {
                view = GetComponentInChildren<ScoreViewText>();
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
