/*
 * A collectable butterfly. It plays an appearance sound for the gold and time kinds, applies time
 * or score through the basic game rules when collected, slows its animation near the screen centre
 * and removes itself once it leaves the screen.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_butterfly : MonoBehaviour {
        public enum TButterfly {ordinary, time, gold};
        public TButterfly butType;
        public int reward = 0;

        // Use this for initialization
        void Start () {
            if(butType==TButterfly.gold)
                SoundManager.Instance.PlaySound("goldenButterfly");

            if (butType == TButterfly.time)
                SoundManager.Instance.PlaySound("clock_appear");
        }

        /// <summary>
        /// Time butterflies add time and not score. Gold butterflies add score and then play their
        /// own pickup sound.
        /// </summary>
        public void collectReward() {
        if(butType==TButterfly.time) {
            SoundManager.Instance.PlaySound("clockCandy_taken");
            mm_basicGameRules.inst.applyTimeChange(reward, transform.position);
        } else {
            mm_basicGameRules.inst.applyScoreChange(reward, transform.position);
        }
            if(butType==TButterfly.gold)
                SoundManager.Instance.PlaySound("tookGoldenButterly");
    }
	
        // Update is called once per frame
        void Update () {
        if (!Project.Gameplay.Paused)
            GetComponent<Animator>().speed = Mathf.Abs(transform.position.x) < 300 ? 0.5f : 1;
        // This check runs even while paused, so a butterfly beyond x -800 or above y 750 is
        // destroyed regardless.
        if (transform.position.x < -800 || transform.position.y > 750)
            Destroy(gameObject);
        }
    }
}
