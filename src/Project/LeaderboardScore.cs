/*
 * One user's entry: a fixed user id, a score with the time it last changed, and a rank that
 * Leaderboard's sort fills in.
 */
using System;

namespace Project
{
	public class LeaderboardScore
	{
		public int rank;
		
		private string _userId;
		private int _score;
		private DateTime _scoredAt;
		
		public LeaderboardScore(string userId)
		{
			_userId = userId;
		}
		
		public LeaderboardScore(string userId, int score, DateTime scoredAt) : this(userId)
		{
			_score = score;
			_scoredAt = scoredAt;
		}

		public string userId
		{ 
			get 
			{
				return _userId;
			}
		}
		
		public int score 
		{ 
			get 
			{ 
				return _score;
			} 
			
			set
			{
				// Setting the same value keeps the old timestamp. The three-argument constructor
				// stores its given time without stamping.
				if(_score != value)
				{
					_score = value;
					_scoredAt = DateTime.UtcNow;
				}
			}
		}

		public DateTime scoredAt { get { return _scoredAt; } }
	}
}
