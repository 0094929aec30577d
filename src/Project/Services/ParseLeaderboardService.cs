/*
 * Stores leaderboards in Parse, keeping one row per user in a class named after the leaderboard
 * id. The component survives scene loads and registers itself with LeaderboardService only while
 * enabled. Updates and loads run as coroutines that poll the Parse task once per frame, then
 * invoke the callback with null on success or an error message. Updates reuse a cached row between
 * calls. Loads fetch the top scores, clear and refill the Leaderboard, and add zero-score entries
 * for requested users who have no row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Parse;

namespace Project.Services
{
	public class ParseLeaderboardService : MonoBehaviour, ILeaderboardService
	{
		#region Not distributed
		
		/// <summary>
		/// Last row fetched or created by updateLineData, reused while its class name and userId
		/// match the next update. It is reset to null when a lookup fails for a reason other than a
		/// missing row.
		/// </summary>
		private ParseObject _lineData;
		
		#endregion
		
		#region Awake & OnDestroy
		
		void Awake()
		{
			// Keeps the service alive across scene loads, so its registration and cached row
			// persist.
			DontDestroyOnLoad(this);
		}
		
		void OnDestroy()
		{	
		}
		
		void OnEnable()
		{
			// Registration mirrors the enabled state, so a disabled service is not offered through
			// LeaderboardService.
			LeaderboardService.AddService(this);
		}
		
		void OnDisable()
		{
			LeaderboardService.RemoveService(this);
		}
		
		#endregion
		
		#region Start
		
		void Start()
		{
			
		}
		
		#endregion
		
		#region ILeaderboardService
		
		public void UpdateLeaderboard(string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback)
		{
			// An empty userId is rejected synchronously through the callback, and no coroutine
			// starts.
			if(string.IsNullOrEmpty(userId))
			{
				if(callback != null) callback("userId is empty!");
				return;	
			}
			
			StartCoroutine(updateLineData(leaderboardId, userId, score, callback));			
		}
		
        private IEnumerator updateLineData(string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback)
		{
			Debug.Log("Updating leaderboard for userID: "+userId+" with score: "+score);
			
			// For example, leaderboardId "weekly" gives the Parse class "Leaderboard_weekly".
			string className = "Leaderboard_"+leaderboardId;
			
			// The fetched row is cached and reused while the class name and user match, so later updates
			// skip the query.
			if(_lineData == null || _lineData.ClassName != className || (_lineData["userId"] as string) != userId)
			{
				var q = ParseObject.GetQuery(className).WhereEqualTo("userId", userId);
				var t = q.FirstAsync();
				
				while(!t.IsCompleted) yield return null;
				
				// A lookup that finds no row starts a new row for this user; other failures report an error.
				if(t.IsFaulted || t.IsCanceled)
				{
					// Flattens nested aggregate exceptions and takes the first ParseException, so
					// the missing-row case can be told apart from other failures.
					var pe = t.Exception == null ? null : t.Exception.Flatten().InnerExceptions.OfType<ParseException>().FirstOrDefault();
					if(pe == null || pe.Code != ParseException.ErrorCode.ObjectNotFound)
					{
						_lineData = null;
						if(callback != null) callback(t.Exception != null ? t.Exception.Message : "Lookup canceled");
						yield break;
					}
					// The new row exists only locally until SaveAsync below succeeds. It is cached
					// either way, so a later update for the same user skips the query.
					_lineData = new ParseObject(className);
					_lineData["userId"] = userId;
				}
				else
				{
					_lineData = t.Result;
				}
			}
			
			yield return null;
			
			if(_lineData != null)
			{
				// The score is overwritten unconditionally, so a lower score replaces a higher
				// one. The timestamp is recorded in UTC.
				_lineData["score"] = score;
				_lineData["scoredAt"] = DateTime.UtcNow;

				var t = _lineData.SaveAsync();
				while(!t.IsCompleted) yield return null;
				if(t.IsFaulted || t.IsCanceled )
				{
					// On failure the cached row keeps the unsaved score and timestamp, and the
					// next update for this user saves them again.
					if(callback != null) callback(t.Exception.Message);
				}
				else
				{
					// A null error text signals success.
					if(callback != null) callback(null);	
				}
				
			}
			else
			{
				if(callback != null) callback("Unknown exception");	
			}
			
		}
		
		public void LoadLeaderboard(Leaderboard leaderboard, LoadLeaderboardCallback callback)
		{
			if(leaderboard == null)
			{
				// The callback receives the null leaderboard along with the error text.
				if(callback != null) callback(leaderboard, "Leaderboard is null!");
				return;
			}
			
			// Passing null userIds leaves the query unfiltered, so the overall top scores are
			// loaded.
			StartCoroutine(internalLoadLeaderboard(leaderboard, null, callback));
		}
		
		public void LoadLeaderboard(Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback)
		{
			if(leaderboard == null)
			{
				if(callback != null) callback(leaderboard, "Leaderboard is null!");
				return;
			}
			
			StartCoroutine(internalLoadLeaderboard(leaderboard, userIds, callback));
		}
        
        private IEnumerator internalLoadLeaderboard(Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback)
		{
			Debug.Log("Parse:LoadLeaderboard started");
			
			// This pair brackets the whole load, including the failure path. FillLeaderboard nests
			// a second BeginUpdate and EndUpdate pair inside it.
			leaderboard.BeginUpdate();
			
			var q = ParseObject.GetQuery("Leaderboard_"+leaderboard.Id);
			// Limits the results to rows whose userId appears in the given list.
			if(userIds != null) q = q.WhereContainedIn("userId", userIds);
			// Returns at most 50 rows, highest score first. When more than 50 of the requested
			// users have rows, those ranked below 50 are not returned, and FillLeaderboard adds
			// them with score zero.
			var t = q.OrderByDescending("score").Limit(50).FindAsync();
			
			while(!t.IsCompleted) yield return null;
			
			if(t.IsFaulted || t.IsCanceled )
			{
				Debug.LogWarning("Parse:LoadLeaderboard faulted");
				if(callback != null) callback(leaderboard, t.Exception.Message);
			}
			else
			{
				Debug.LogWarning("Parse:LoadLeaderboard success");
				FillLeaderboard(t.Result, leaderboard, userIds);
				if(callback != null) callback(leaderboard, null);
			}
			
			leaderboard.EndUpdate();
		}
		
        
		private void FillLeaderboard(IEnumerable<ParseObject> data, Leaderboard leaderboard, string[] userIds)
		{
			// Works on a copy so the caller's array is left untouched. After the loop, the ids
			// still in the copy are the requested users with no returned row.
			var userIdListCopy = new List<string>();
			
			if(userIds != null)
			{
				userIdListCopy.AddRange(userIds);
			}
			
			leaderboard.BeginUpdate();
			// Previous entries are dropped even for a filtered load, so the leaderboard then holds
			// only the requested users.
			leaderboard.Clear();
			foreach(ParseObject item in data)
			{
				try
				{
					// Get throws when a field is missing or has the wrong type. The catch logs the
					// message and skips that row, so one bad row does not abort the fill.
					string userId = item.Get<string>("userId");
					var score = new LeaderboardScore(userId, item.Get<int>("score"), item.Get<DateTime>("scoredAt"));
					
					leaderboard.AddScore(score);
					// Remove deletes only the first match. With userIds {"a","a"} and a row for
					// "a", one extra placeholder entry for "a" remains.
					userIdListCopy.Remove(userId);
					Debug.Log("LB.UserID: "+userId);
				}
				catch(Exception e)
				{
					Debug.LogWarning(e.Message);
				}
			}
			
			foreach(string userId in userIdListCopy)
			{
				// Placeholders have score 0 and DateTime.MinValue and are appended after all the
				// fetched rows.
				var score = new LeaderboardScore(userId, 0, DateTime.MinValue);
				leaderboard.AddScore(score);
				Debug.Log("LB.UserID+: "+userId);
			}
			
			leaderboard.EndUpdate();
		}
		
		#endregion
	}
}
