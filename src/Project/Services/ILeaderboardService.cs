/*
 * Contract for loading a leaderboard, optionally limited to given user ids, and for posting one
 * user's score. Both operations report their outcome through a callback that carries an error
 * text.
 */
using UnityEngine;
using Parse;

namespace Project.Services
{
	public delegate void LoadLeaderboardCallback(Leaderboard leaderboard, string errorText);
	public delegate void UpdateLeaderboardCallback(string errorText);
	
	public interface ILeaderboardService
	{
		void LoadLeaderboard(Leaderboard leaderboard, LoadLeaderboardCallback callback);
		void LoadLeaderboard(Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback);
		void UpdateLeaderboard(string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback);
	}
}
