/*
 * Counts a numeric score label up toward a target set by SetScore over changeSpeed seconds,
 * writing it with a zero-padded format. Once the label has caught up, a static star count of 5
 * from GameResultsView starts ShowBegger once and resets that count. Nothing happens if there is
 * no UILabel among the children.
 */
using UnityEngine;

namespace Project.Views
{
    public class ScoreViewText : MonoBehaviour
    {
        [SerializeField]
        private AudioClip changingSound;

        [SerializeField]
        private AudioClip changedSound;

        /// <summary>
        /// Numeric format string. With "0000", 42 is written as "0042".
        /// </summary>
        [SerializeField]
        private string format = "0000";

        [SerializeField]
        [Tooltip("Время изменения значения в секундах")]
        private float changeSpeed = 1f;

        private UILabel _label;
        private int _score;
        private int _prevScore;
        private float _changingTime;
        private int _displayedScore = -1;

        private void Start()
        {
            _label = GetComponentInChildren<UILabel>();
            UpdateLabel(_score);
        }

        private void Update()
        {
            if (_label == null)
            {
                return;
            }

            if (_score == _displayedScore)
            {
                if (GameResultsView.Stars == 5)
                {
                    BeggerController.Instance.StartCoroutine("ShowBegger");
                    GameResultsView.Stars = 0;
                }
                return;
            }

            // A lower target is written at once rather than animated.
            if (_score < _displayedScore)
            {
                UpdateLabel(_score);
                return;
            }

            if (_score > _displayedScore)
            {
                _changingTime += Time.deltaTime;
                // The interpolation factor is clamped by Mathf.Lerp. For example, going from 100
                // to 300 with changeSpeed 2, after 1 s the label shows 200.
                UpdateLabel(Mathf.RoundToInt(Mathf.Lerp(_prevScore, _score, _changingTime/changeSpeed)));
                return;
            }
        }

        public void SetScore(int value)
        {
            // The count-up restarts from the old target, not from the number currently displayed.
            _prevScore = _score;
            _score = value;

            _changingTime = 0f;
        }

        private void UpdateLabel(int value)
        {
            if (_label == null) return;

            if (_displayedScore == value) return;

            _label.text = value.ToString(format);
            
            _displayedScore = value;
        }
    }
}
