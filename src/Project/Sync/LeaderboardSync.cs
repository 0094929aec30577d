/*
 * Keeps the shared Leaderboard.Current in step with a Parse class named lb. Update acts as a
 * polling loop: when no coroutine is running and the network is reachable, it reloads the board if
 * asked to or if it has expired. Otherwise it pushes the player's encoded score after progress
 * changes. A load keeps the player's own row, and saves can only happen once that row exists.
 * Failed loads and saves arm timers that request a retry.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Parse;
using Project.Social;
using Soomla.Profile;
using Project.Events;

namespace Project.Sync
{
	/// <summary>
	/// Typed view over an lb ParseObject's score, userId and scoredAt fields. The setters change
	/// the object only in memory; Obj.SaveAsync persists them.
	/// </summary>
	public class ParseScore
	{
		private ParseObject _obj;
		
		public ParseScore(ParseObject obj)
		{
			_obj = obj;
		}

		public ParseObject Obj { get { return _obj; } }
		
		public int Score
		{
			get
			{
				return _obj.Get<int>("score");
			}
			
			set
			{
				_obj["score"] = value;
			}
		}
		
		public string UserId
		{
			get
			{
				return _obj.Get<string>("userId");
			}
			
			set
			{
				_obj["userId"] = value;
			}
		}
		
		public DateTime ScoredAt
		{
			get
			{
				return _obj.Get<DateTime>("scoredAt");
			}
			
			set
			{
				_obj["scoredAt"] = value;
			}
		}
	}

	public class LeaderboardSync : MonoBehaviour, IEventListener<PlayerEvent>
	{
		#region Event Listener
		
		void IEventListener<PlayerEvent>.HandleEvent (PlayerEvent e)
		{
			// A progress change only raises a flag. The save starts on the next Update that finds
			// no coroutine running and a user row present.
			if(e.Special == PlayerEvent.PROGRESS_UPDATED)
			{
				_updateRequired = true;
			}
		}
		#endregion
		
		/// <summary>
		/// The player's own row from the last successful load. It is null before that and during a
		/// reload, and saving waits until it is set.
		/// </summary>
		private ParseScore _userData = null;
		/// <summary>
		/// True while a load or save coroutine runs. Update starts nothing else meanwhile, so at
		/// most one runs at a time.
		/// </summary>
		private bool _syncing;
		private float _loadingTimer;
		private float _updateTimer;
		private bool _updateRequired = true;
		private bool _loadingRequired = true;
		[SerializeField]
		private float tryingDelay = 30;
		
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(_syncing)
			{
				return;
			}
			
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				return;
			}
			
			// Loading timer
			if(_loadingTimer > 0)
			{
				_loadingTimer -= Time.deltaTime;
				if(_loadingTimer <= 0)
				{
					_loadingRequired = true;
				}
			}
			
			// Load leaderboard
			if (_loadingRequired || Leaderboard.Current.IsExpired())
			{
				// Loading takes priority over saving and needs social data. When social data is
				// missing, the save step still gets its turn this frame.
				if (Project.Social.SocialData.IsAvailable())
				{
					StartCoroutine(internalLoadLeaderboard(Leaderboard.Current));
					return;
				}
			}
			
			// Update timer
			if(_updateTimer > 0)
			{
				_updateTimer -= Time.deltaTime;
				if(_updateTimer <= 0)
				{
					_updateRequired = true;
				}
			}
			
			// Update user data
			if(_updateRequired && _userData != null)
			{
				// _updateRequired starts true but also needs _userData, so the first save follows
				// the first successful load.
				StartCoroutine(internalSyncUserData(Leaderboard.Current));
				return;
			}
		}

		void OnEnable()
		{
			Project.Social.SocialData.OnCurrentChanged += HandleSocialDataChanged;
			
			Notification<PlayerEvent>.AddListener(this);
		}
		
		void OnDisable()
		{
			Project.Social.SocialData.OnCurrentChanged -= HandleSocialDataChanged;
			
			Notification<PlayerEvent>.RemoveListener(this);
		}

		void OnApplicationFocus(bool value)
		{
			if(!value)
			{
				_loadingRequired = true;
			}
		}
		
		private void HandleSocialDataChanged()
		{
			Leaderboard.Current.Clear();
			
			if (!Project.Social.SocialData.IsAvailable())
			{
				return;
			}
			
			_loadingRequired = true;
			// Dropping the previous user's row stops the new user's score being saved onto it
			// before the reload.
			_userData = null;
		}
		
		private IEnumerator internalSyncUserData(Leaderboard leaderboard, Action<bool> callback = null)
		{
			if(!Project.Social.SocialData.IsAvailable())
			{
				if(callback != null)
				{
					callback(false);
				}
				
				yield break;
			}
			
			_syncing = true;
			_updateRequired = false;
			
			string userId = Project.Social.SocialData.Current.Profile.ProfileId;
			int score = ScoreEncoder.Encode(App.Player.Progress.Stars,
				App.Player.Progress.GetCompletedAchievements().Length);
			
			// Only a higher score is saved. Otherwise the coroutine ends without sending a
			// request.
			if (_userData.Score < score)
			{
				Debug.Log("Updating leaderboard for userID: " + userId + " with score: " + score);
				
				_userData.Score = score;
				_userData.ScoredAt = App.Player.Progress.ChangedAt;
				
				Task t = _userData.Obj.SaveAsync();
				while (!t.IsCompleted) { yield return null; }
				
				if (t.IsFaulted || t.IsCanceled)
				{
					// A failed save arms the update timer, which sets _updateRequired again after
					// tryingDelay seconds.
					_updateTimer = tryingDelay;
					
					if(callback != null)
					{
						callback(false);
					}
				}
				else
				{
					leaderboard.UpdateScore(App.Player.ProfileId, score);
					
					if(callback != null)
					{
						callback(true);
					}
				}
			}
			
			_syncing = false;
		}
		
		private IEnumerator internalLoadLeaderboard(Leaderboard leaderboard, Action<bool> callback = null)
		{
			if(!Project.Social.SocialData.IsAvailable())
			{
				if(callback != null)
				{
					callback(false);
				}
				
				yield break;
			}
			
			Debug.Log("Parse: Load leaderboard");

			_syncing = true;
			_loadingRequired = false;
			// Cleared so no save runs against an old row while the query is in flight.
			_userData = null;
			
			string[] userIds = SocialData.Current.GetProfileIds(true);
			ParseQuery<ParseObject> q = ParseObject.GetQuery("lb");
			if(userIds != null)
			{
				q = q.WhereContainedIn("userId", userIds);
			}

			Task<IEnumerable<ParseObject>> t = q.OrderByDescending("score").Limit(50).FindAsync();
			
			while (!t.IsCompleted) { yield return null; }

			if (t.IsFaulted || t.IsCanceled)
			{
				Debug.LogWarning("Parse:LoadLeaderboard faulted");

				_loadingTimer = tryingDelay;

				if(callback != null)
				{
					callback(false);
				}
			}
			else
			{
				Debug.LogWarning("Parse:LoadLeaderboard success");

				FillLeaderboard(t.Result, leaderboard, userIds);
				_userData = new ParseScore(GetUserData(t.Result, SocialData.Current.Profile.ProfileId));
				// Forces a save check right after loading, so local progress newer than the server
				// row gets pushed.
				_updateRequired = true;

				if(callback != null)
				{
					callback(true);
				}
			}
			
			_syncing = false;
		}

		private ParseObject GetUserData(IEnumerable<ParseObject> data, string aUserId)
		{
			ParseObject userData = null;
			
			foreach (var score in data)
			{
				try
				{
					string s = score.Get<string>("userId");
					if (!string.IsNullOrEmpty(s))
					{
						if (s == aUserId)
						{
							userData = score;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogWarning(ex.Message);
				}
			}
			
			// When no returned row matches, for example because the player is outside the 50 rows
			// fetched, a new lb object with score 0 is built. It is stored only when a later sync
			// saves it.
			if (userData == null)
			{
				userData = new ParseObject("lb");
				userData.Add("userId", aUserId);
				userData.Add("score", 0);
				userData.Add("scoredAt", DateTime.MinValue);
			}
			
			return userData;
		}
		
		private void FillLeaderboard(IEnumerable<ParseObject> data, Leaderboard leaderboard, string[] userIds)
		{
			List<string> loadedProfiles = new List<string>();
			if(userIds != null)
			{
				loadedProfiles.AddRange(userIds);
			}

			// The outer BeginUpdate wraps the nested Clear and AddScore calls. The board therefore
			// sorts and raises OnUpdated once, at the final EndUpdate.
			leaderboard.BeginUpdate();
			leaderboard.Clear();

			// Fill leaderboard with parse data
			foreach (ParseObject parseScore in data)
			{
				try
				{
					string s = parseScore.Get<string>("userId");
					if (!string.IsNullOrEmpty(s))
					{
						LeaderboardScore leaderboardScore = new LeaderboardScore(s, parseScore.Get<int>("score"), parseScore.Get<DateTime>("scoredAt"));
						leaderboard.AddScore(leaderboardScore);

						// List.Remove drops one occurrence per matched row, leaving only the
						// profiles that had no Parse row.
						loadedProfiles.Remove(s);
					}
				}
				catch (Exception ex)
				{
					Debug.LogWarning(ex.Message);
				}
			}

			// Fill leaderboard with other profiles (exculde parse data)
			foreach(string profileId in loadedProfiles)
			{
				LeaderboardScore leaderboardScore = new LeaderboardScore(profileId, 0, DateTime.MinValue);
				leaderboard.AddScore(leaderboardScore);
			}

			leaderboard.EndUpdate();
		}		
	}
}
