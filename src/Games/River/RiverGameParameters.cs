/*
 * Serializable river game settings for one difficulty: speed, animal and obstacle ratios, boost
 * multiplier and timing, and from-to ranges for two kinds of delay.
 */
using Project.GameSettings;
using UnityEngine;

namespace Games.River
{
	[System.Serializable]
	public class RiverGameParameters : GameParametersBase
	{
		//River
		//Обстановка
		public float speed;
		public float animalsRatio;
		public float obstaclesRatio;
		//Ускорение
		public float boostMultipler;
		public float boostTime;
		public float boostDelayFrom;
		public float boostDelayTo;
		//Вспышки
		public float timeDelayFrom;
		public float timeDelayTo;
		public float candyDelayFrom;
		public float candyDelayTo;
	}
}
