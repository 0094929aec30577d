/*
 * A ranked list of user scores, with one shared instance available as Current. Changes are wrapped
 * in nesting BeginUpdate/EndUpdate pairs. OnBeginUpdate fires when the outermost pair opens. When
 * that pair closes, the scores are sorted, ranks are reassigned and the expiry is pushed ahead
 * before OnUpdated fires.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Project
{
	public class Leaderboard
	{
		/// <summary>
		/// Seconds a freshly updated board stays current: 60 * 10 = 600.
		/// </summary>
		public const float EXPIRATION_TIME = 60 * 10;

		public static event System.Action OnBeginUpdate;
		public static event System.Action OnUpdated;
		
		private static Leaderboard _current = new Leaderboard("main");
		public static Leaderboard Current { get { return _current; } }
		
		private string _id;
		private List<LeaderboardScore> _scores = 
				new List<LeaderboardScore>();
		
		private float _expiredTime;
		private int _updateCount;
		
		public Leaderboard(string id)
		{
			_id = id;
		}
		
		public bool IsExpired()
		{
			// A new board has _expiredTime 0, so it counts as expired as soon as real time passes
			// zero.
			return _expiredTime < Time.realtimeSinceStartup;
		}
		
		public void Refresh()
		{
			_expiredTime = 0;
		}
		
		public string Id { get { return _id; } }
		
		public int Count { get { return _scores.Count; } }
		public LeaderboardScore this[int i] { get { return _scores[i]; } }
		
		public LeaderboardScore[] GetScores()
		{
			return _scores.ToArray();
		}

		public void BeginUpdate()
		{
			if(_updateCount == 0 && OnBeginUpdate != null)
			{
				OnBeginUpdate();
			}
			
			_updateCount++;
		}
		
		public void Clear()
		{
			BeginUpdate();
			_scores.Clear();
			EndUpdate();
		}
		
		private void Sort()
		{
			// Sorts by score, highest first. Ranks then run 1, 2, 3 in that order, so equal scores
			// still get distinct ranks.
			_scores.Sort((l1, l2) => l2.score - l1.score);
			
			for(int i = 0; i < _scores.Count; i++)
			{
				_scores[i].rank = i + 1;
			}
		}
		
		public void AddScore(LeaderboardScore lbScore)
		{
			BeginUpdate();
			_scores.Add(lbScore);
			EndUpdate();
		}
		
		public bool UpdateScore(string userId, int score)
		{
			if(string.IsNullOrEmpty(userId))
			{
				return false;
			}

			LeaderboardScore findScore = FindScore(userId);
			if(findScore == null)
			{
				BeginUpdate();
				findScore = new LeaderboardScore(userId);
				findScore.score = score;
				_scores.Add(findScore);
				EndUpdate();
				
				return true;
			}
			else if(score > findScore.score) 
			{
				// Scores only rise: an existing 500 is left alone by 300 and replaced by 700. A
				// false return means nothing changed.
				BeginUpdate();
				findScore.score = score;
				EndUpdate();
				
				return true;
			}
			
			return false;
		}
		
		public LeaderboardScore FindScore(string userId)
		{
			return _scores.Find(l => l.userId == userId);
		}
		
		public int GetUserRank(string userId)
		{
			LeaderboardScore score = FindScore(userId);
			if(score != null)
			{
				return score.rank;
			}
			
			return 1;
		}
		
		public bool IsUpdating()
		{
			return _updateCount > 0;
		}
		
		public void EndUpdate()
		{
			// An EndUpdate with the count already at zero does nothing.
			if(_updateCount > 0)
			{
				_updateCount--;
				
				if(_updateCount == 0)
				{
					Sort();
					_expiredTime = Time.realtimeSinceStartup + EXPIRATION_TIME;
					
					if(OnUpdated != null)
					{
						OnUpdated();
					}
				}
			}
		}
	}
}
