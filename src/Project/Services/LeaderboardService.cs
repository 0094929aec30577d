/*
 * Static front for the registered leaderboard backends. Loads go only to the first service
 * registered, while updates go to every one. With none registered, the callback, if given,
 * receives a not-available message.
 */
using System;
using System.Collections.Generic;
using Project;

namespace Project.Services
{
	public static class LeaderboardService
	{
		private const string NOT_AVAILABLE = "Leaderboard service is not available.";
		
		#region AddService
		private static List<ILeaderboardService> _services = new List<ILeaderboardService>();
		
		/// <summary>
		/// Null and already-registered services are ignored, so each backend appears at most once.
		/// </summary>
		public static void AddService(ILeaderboardService service)
		{
			if(service == null)
			{
				return;
			}
			
			if(_services.Contains(service))
			{
				return;
			}
			
			_services.Add(service);
		}
		
		public static void RemoveService(ILeaderboardService service)
		{
			if(service == null)
			{
				return;
			}
			
			_services.Remove(service);
		}
		#endregion		
		
		public static void LoadLeaderboard(Leaderboard leaderboard, LoadLeaderboardCallback callback = null)
		{
			if(_services.Count > 0)
			{
				// Index 0 is always used, so a later service handles loads only after the earlier
				// ones are removed.
				_services[0].LoadLeaderboard(leaderboard, callback);
			}
			else if(callback != null)
			{
				callback(leaderboard, NOT_AVAILABLE);
			}
		}
		
		public static void LoadLeaderboard(Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback = null)
		{
			if(_services.Count > 0)
			{
				_services[0].LoadLeaderboard(leaderboard, userIds, callback);
			}
			else if(callback != null)
			{
				callback(leaderboard, NOT_AVAILABLE);
			}
		}
		
		public static void UpdateLeaderboard(string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback = null)
		{
			if(_services.Count > 0)
			{
				// The same callback is handed to every service.
				foreach(ILeaderboardService service in _services)
				{
					service.UpdateLeaderboard(leaderboardId, userId, score, callback);
				}
			}
			else if(callback != null)
			{
				callback(NOT_AVAILABLE);
			}
		}
	}
}
