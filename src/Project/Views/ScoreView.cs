/*
 * Animates the score on the results screen as five star sprites filled in proportion to score over
 * the game's score-to-complete value. It plays a sound for each newly filled whole star and a
 * one-time sound for all five. SetScore sets a target, and Update counts the displayed value up
 * toward it over changeSpeed seconds. Once the display has caught up, a static star count of 5
 * from GameResultsView starts ShowBegger once.
 */
using System;
using UnityEngine;

namespace Project.Views
{
    public class ScoreView : MonoBehaviour
    {
        [SerializeField]
        private AudioClip changingSound;

        [SerializeField]
        private AudioClip changedSound;

        /// <summary>
        /// Fill amounts go from 0 to 1. A sprite may be partly filled for a fractional star.
        /// </summary>
        [SerializeField]
        private UISprite[] stars = new UISprite[5];

        [SerializeField]
        [Tooltip("Время изменения значения в секундах")]
        private float changeSpeed = 1f;

        private int _score;
        private int _completeScore;
        private int _prevScore;
        private float _changingTime;
        /// <summary>
        /// -1 forces the first UpdateLabel call to draw, even for a score of 0.
        /// </summary>
        private int _displayedScore = -1;
        /// <summary>
        /// Whole stars already announced with a sound.
        /// </summary>
        private int _stars;
        private bool _allStarsSound = true;

        private void Start()
        {
            ResetLabels();
            _completeScore = Gameplay.Context.Game.difficulty.GetParameters(App.CurrentDifficulty).scoreToComplete;
            UpdateLabel(_score);
        }

        private void Update()
        {
            // ShowBegger starts only after the count-up has finished. Resetting the shared field
            // keeps it from starting again on later frames.
            if (_score == _displayedScore)
            {
                if (GameResultsView.Stars == 5)
                {
                    BeggerController.Instance.StartCoroutine("ShowBegger");
                    GameResultsView.Stars = 0;
                }
                return;
            }

            // A lower target is shown at once rather than animated.
            if (_score < _displayedScore)
            {
                UpdateLabel(_score);
                return;
            }

            if (_score > _displayedScore)
            {
                _changingTime += Time.deltaTime;
                // Mathf.Lerp clamps its factor to 0..1, so the target is reached after changeSpeed
                // seconds. For example, going from 0 to 100 with changeSpeed 1, after 0.5 s the
                // display shows 50.
                UpdateLabel(Mathf.RoundToInt(Mathf.Lerp(_prevScore, _score, _changingTime / changeSpeed)));
                return;
            }
        }

        public void SetScore(int value)
        {
            // The count-up restarts from the previous target, not from the value currently
            // displayed.
            _prevScore = _score;
            _score = value;

            _changingTime = 0f;
        }

        private void ResetLabels()
        {
            foreach (var star in stars) star.fillAmount = 0;
        }

        private void UpdateLabel(int value)
        {
            if (_displayedScore == value) return;
            _displayedScore = value;

            // For example, 130 of a score-to-complete of 200 gives 3.25. Sprites 0 to 2 are filled
            // completely and sprite 3 is filled to 0.25.
            float starValue = (float) _displayedScore/_completeScore*5f;
            float truncatedValue = (float) Math.Truncate(starValue);
            float restValue = starValue - truncatedValue;

            for (var i = 0; i < truncatedValue; i++)
            {
                if (i < stars.Length) stars[i].fillAmount = 1;
            }
            if ((restValue > 0) && (truncatedValue + 1 <= stars.Length)) stars[(int) truncatedValue].fillAmount = restValue;

            // The all-stars sound plays once, and in that call it replaces the single-star sound.
            if (starValue >= 5 && _allStarsSound)
            {
                SoundManager.Instance.PlaySound("5stars_received", false, false, false);
                _allStarsSound = false;
                return;
            }
            // The single-star sound plays and _stars advances only when the whole-star count is
            // exactly one above _stars. For example, moving from 2.9 to 3.1 with _stars at 2 plays
            // the sound once.
            if ((int)System.Math.Truncate((double) starValue) - _stars == 1)
            {
                _stars++;   
                SoundManager.Instance.PlaySound("star_received", false, false, false);
            }
        }
    }
}
