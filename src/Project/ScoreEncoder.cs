/*
 * Packs stars and completed awards into one int as stars * 10^6 + awards; for example, 12 stars
 * and 5 awards give 12000005.
 */
using UnityEngine;

namespace Project
{
	public class ScoreEncoder
	{
		private const int RANK_KOEF = 1000000; //10^6
	
		public static int Encode(int starsCount, int awardsCount)
		{
			return starsCount * RANK_KOEF + awardsCount;
		}
	
		public static int DecodeStars(int score)
		{
			return Mathf.FloorToInt(score / RANK_KOEF);
		}
		
		public static int DecodeAwards(int score)
		{
			return score % RANK_KOEF;
		}
	}	
}
