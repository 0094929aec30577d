/*
 * Shows the game timer as minutes and seconds and hides itself when the timer is infinite. Update
 * feeds the timer value each frame while playing. UpdateLabel compares it with the last value to
 * start coroutine accents: green when time increases, red while time is low. The _accenting flag
 * keeps accents from overlapping.
 */
using UnityEngine;
using System.Collections;

namespace Project.HUD
{
    public class GameTimeHUD : HUDBehaviour
    {
        private UILabel _timeLabel;
        /// <summary>
        /// Remaining time, in seconds, at or below which the red low-time accent is shown.
        /// </summary>
        [SerializeField] float overValue=5;
        private float _prevValue;
        private bool _accenting;
        
        void Start()
        {
            _timeLabel = GetComponentInChildren<UILabel>();

            UpdateLabel(0);
            if (Gameplay.Context.Time.IsInfinite)
            {
                gameObject.SetActive(false);
            }
        }

        void UpdateLabel(float timeValue)
        {
            // An increase only counts after a positive value has been seen, so the first update
            // from 0 does not flash green.
            if (_prevValue > 0 && timeValue > _prevValue) accentIncrease();
            // This is true every frame in the low range, but _accenting gates it. The red accent
            // therefore repeats about once a second until time runs out.
            if (timeValue > 0 && timeValue <= overValue) accentTimeIsLow();
            if (_timeLabel != null)
            {
                // For example, 125.7 floors to 125, giving 2 minutes and 5 seconds, shown as
                // "2:05".
                int minutes = Mathf.FloorToInt(timeValue)/60;
				int seconds = Mathf.FloorToInt(timeValue)%60;
				_timeLabel.text = string.Format("  {0:0}:{1:00}", minutes, seconds);
			}
            _prevValue = timeValue;
        }

        void Update()
        {
            if(!Gameplay.IsPlaying) return;
            UpdateLabel(Gameplay.Context.Time.TimerValue);
        }

        void accentIncrease()
        {
            if (_timeLabel == null) return;
            if (_accenting) return;
            StartCoroutine(accent(Color.green, 1f));
        }

        void accentTimeIsLow()
        {
            if (_timeLabel == null) return;
            if (_accenting) return;
            StartCoroutine(accent(Color.red, 0.5f));
        }

        /// <summary>
        /// Enlarges the label to 1.3 times and tints it, then tweens the scale back to one over 1
        /// second. The colour is restored after accentTime. The coroutine pads the wait to a full
        /// second, so with 0.5 it waits 0.5 more. This keeps _accenting set until the scale tween
        /// ends.
        /// </summary>
        IEnumerator accent(Color color, float accentTime)
        {
            _accenting = true;

            Color oldColor = _timeLabel.color;
            _timeLabel.transform.localScale = Vector3.one*1.3f;
            _timeLabel.color = color;
            LeanTween.scale(_timeLabel.gameObject, Vector3.one, 1);
            yield return new WaitForSeconds(accentTime);
            _timeLabel.color = oldColor;
            if (accentTime < 1f)
            {
                yield return new WaitForSeconds(1 - accentTime);
            }
            _accenting = false;
        }
    }
}
