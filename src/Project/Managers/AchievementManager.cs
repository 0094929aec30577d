/*
 * Keeps the achievement assets loaded from Resources under Achievements/. It answers lookups by
 * game, by id, or for achievements that have no game.
 */
using System.Collections.Generic;
using UnityEngine;
using Project;
using Project.Actions;
using Project.Events;

namespace Project.Managers 
{
	public class AchievementManager : IAchievementManager
	{
		private List<Achievement> _achievements = new List<Achievement>();
		
		#region Public members
		
		/// <summary>
		/// The list is cleared first, so calling Init again reloads the assets instead of adding
		/// duplicates. Every lookup returns empty or null until Init has run.
		/// </summary>
		public void Init() 
		{
			_achievements.Clear();
			_achievements.AddRange(Resources.LoadAll<Achievement>("Achievements/"));
		}

		public Achievement[] GetAchievementsForGame(Game game) 
		{
			var arr = new List<Achievement>();

			foreach (var achievement in _achievements) {
				if (achievement.game == game) {
					arr.Add(achievement);
				}
			}
			
			return arr.ToArray();
		}
		
		public Achievement[] GetAchievements()
		{
			return _achievements.ToArray();
		}
		
		public Achievement[] GetGlobalAchievements()
		{
			var arr = new List<Achievement>();
			
			foreach (var achievement in _achievements) {
				if (achievement.game == null) {
					arr.Add(achievement);
				}
			}
			
			return arr.ToArray();
		}

		public Achievement GetAchievement(string id)
		{
			// Returns null when no asset name matches, and the first match if several do.
			return _achievements.Find(a => a.id == id);
		}
		
		#endregion
	}
}
