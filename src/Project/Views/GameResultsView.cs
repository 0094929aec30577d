/*
 * Fills the post-game results screen from Gameplay.Context. It sets the score, whether a new
 * record was reached, the five star thresholds and the reached stars, and plays an avatar
 * animation. The reached-star count is also stored in the static Stars field. ScoreView and
 * ScoreViewText read that field once their count-up finishes, to decide whether to start
 * ShowBegger.
 */
using Project.Avatars;
using Project.Avatars.Masha;
using UnityEngine;

namespace Project.Views
{
    public class GameResultsView : MonoBehaviour
    {
        [SerializeField]
        private ScoreView scoreView;

        [SerializeField]
        private GameObject newRecordLabel;

        [SerializeField]
        private StarsView starsView;

        [SerializeField]
        private MedalView medalView;

		[SerializeField]
		private AvatarControllerBase avatarController;

        /// <summary>
        /// Shared with ScoreView and ScoreViewText. A value of 5 makes them start ShowBegger and
        /// reset this field to 0.
        /// </summary>
        public static int Stars;

		private void Start()
        {
            UpdateView();
        }

        public void UpdateView()
        {
            IGameplayContext context = Gameplay.Context;

            if (scoreView != null)
            {
                scoreView.SetScore(context.Score);
            }

            UIHelper.Activate(newRecordLabel, context.NewRecordReached());

            // The star thresholds for ratings 1 to 5 are passed in order, so index 0 holds the
            // one-star score.
            if (starsView != null && context.Game != null)
            {
                starsView.SetScores(
                    new int[]
                    {
                        context.GetStarScore(1),
                        context.GetStarScore(2),
                        context.GetStarScore(3),
                        context.GetStarScore(4),
                        context.GetStarScore(5)
                    }
                );

                Stars = context.GetReachedStars();
                starsView.SetStars(context.GetReachedStars());
            }

            updateAvatar();
        }

        /// <summary>
        /// Does nothing when no avatar controller is assigned.
        /// </summary>
        private void updateAvatar()
        {
            if (avatarController == null)
                return;

            avatarController.AnimateAvatar("funny");
        }
    }
}
