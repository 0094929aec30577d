/*
 * Plays Masha's skeleton animations by swapping the animation name, and registers itself in
 * ObjectRiferences for the manager and the pucks to call. Joy and sad share one 3-second cooldown;
 * kick and idle ignore it and do not restart it.
 */
using UnityEngine;

namespace Games.MashaHockey
{
    public class MashaAnimationController : MonoBehaviour
    {
        private int hashJoy, hashSad, hashKick, hashIdle;
        private SkeletonAnimation animator;
        private MashaSoundController mashaSoundController;
        private float animationTime;
        private void Awake()
        {
            ObjectRiferences.mashaAnimationController = this;
            animator                                  = GetComponent<SkeletonAnimation>();
            mashaSoundController                      = GetComponent<MashaSoundController>();
        }
        void Start()
        { }

        public void PlayJoy()
        {
            // Example: a joy started at t = 10 blocks any joy or sad until t = 13.
            if (animationTime + 3f > Time.time) return;
            animationTime                  = Time.time;
            animator.Reset();
            animator.timeScale     = 1f;
            animator.AnimationName = "masha_lol";
        }
        public void PlayKick()
        {
            // The kick runs at triple speed; joy, sad and idle set timeScale back to 1.
            animator.timeScale     = 3f;
            animator.Reset();
            animator.AnimationName = "masha_stryke";
        }
        public void PlaySad()
        {
            if (animationTime + 3f > Time.time) return;
            // A sad reaction consumes the manager's bonus flag.
            if (ObjectRiferences.gamaeManager.GetTookBonus())
                ObjectRiferences.gamaeManager.ResetTookBonus();
            animationTime = Time.time;
            animator.Reset();
            animator.timeScale     = 1f;
            animator.AnimationName = "masha_sad";
        }
        public void PlayIdle()
        {
            animator.timeScale     = 1f;
            animator.AnimationName = "masha_idle";
        }
    }
}
