using System;
using UnityEngine;

namespace Project
{
	[Serializable]
	public class DifficultyParameters
	{
        public bool isInfinite; // true если некому режиму нет конца. опросы и головоломки
        /// <summary>
        /// Кол-во звезд для открытия игры
        /// </summary>
        [Tooltip("Кол-во звезд для открытия игры")]
        [Header("Дополнительно")]
        public int requiredStarCount;

		public bool showScore = true;
        /// <summary>
        /// 3 * 60 gives 180.
        /// </summary>
        public float timeLimit = 3f * 60f;
		public int scoreToComplete = 1000;

		public float GetCompletion(int score)
		{
            // Progress from 0 to 1. A score at or above scoreToComplete gives 1, and a negative
            // score gives 0.
            return Mathf.Clamp01(score / (float)scoreToComplete);
		}

        /// <summary>
        /// Количество очков в 1...5 звездах
        /// </summary>
        /// <returns>Количество очков.</returns>
        /// <param name="starNum">Номер звезды от 1 до 5.</param>
        public int GetStarScore (int starNum)
        {
            // Each star is a fifth of scoreToComplete. With 1000, star 3 needs 600.
            return Mathf.FloorToInt(starNum * 0.2f * scoreToComplete);
        }

        /// <summary>
        /// Награда по очкам
        /// </summary>
        /// <returns>Количество заработанных звезд</returns>
        /// <param name="score">Очки</param>
		public int GetReachedStars(int score)
		{
			// The 0.001 keeps an exact threshold from rounding down after float error. With 1000,
			// a score of 600 gives 3 stars, and anything over 1000 still gives 5.
			return Mathf.FloorToInt(GetCompletion(score) * 5f + 0.001f);
		}

	}
}
