/*
 * Collects what happened during play in a shared Global instance: an opened game, a new record or
 * rank, taken bonuses and completed achievements. It can report whether anything occurred and
 * reset everything.
 */
using System.Collections.Generic;
using UnityEngine;
using Project.Bonuses;

namespace Project
{
	public class HappenedEvents
	{
		public readonly static HappenedEvents Global = new HappenedEvents();
		
		public Game					LastOpenedGame;
		public bool					NewRecordReached;
		public bool					NewRankReached;
		/// <summary>
		/// The lists are readonly, so Reset clears them in place rather than replacing them.
		/// </summary>
		public readonly List<BonusInfo>		TakenBonuses = new List<BonusInfo>();
		public readonly List<Achievement>	CompletedAchievements = new List<Achievement>();

		public bool IsEmpty()
		{
			return LastOpenedGame == null
				&& NewRankReached == false
				&& NewRecordReached == false
				&& TakenBonuses.Count == 0
				&& CompletedAchievements.Count == 0;
		}

		public void Reset()
		{
			LastOpenedGame = null;
			NewRecordReached = false;
			NewRankReached = false;
			TakenBonuses.Clear();
			CompletedAchievements.Clear();
		}
	}
}
