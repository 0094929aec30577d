/*
 * Keeps the player's progress in sync with a "userData" record in the Parse cloud, keyed by
 * profile id. Update starts at most one operation at a time. A pending load always takes
 * precedence over a save, and a save runs only after a load has produced a record to write. Loads
 * are requested at start and whenever the app loses focus; saves are requested by progress-update
 * events, after every successful load, and by a retry timer. A failed operation is retried after
 * tryingDelay seconds.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;

namespace Project.Sync
{
	public class PlayerProgressSync : MonoBehaviour, Events.IEventListener<Events.PlayerEvent>
	{
		#region Event Handling
		/// <summary>
		/// Only PROGRESS_UPDATED requests a save; other player events are ignored.
		/// </summary>
		void Events.IEventListener<Events.PlayerEvent>.HandleEvent(Events.PlayerEvent e)
		{
			if (e.Special == Events.PlayerEvent.PROGRESS_UPDATED)
            {
                _updateRequired = true;
            }
		}
		#endregion

        #region UnityEvents
        void Start()
        {
            _loadingRequired = true;
        }

		void Update()
		{
            // Nothing starts while an operation is in flight or the device has no network, and the
            // retry timers pause during that time.
            if (_syncing) return;
			if (Application.internetReachability == NetworkReachability.NotReachable) return; //no internet
            // For example, with tryingDelay at 30, a failed load counts down 30 seconds of
            // unpaused frames and then requests a new load.
            if (_loadingTimer > 0f)
			{
				_loadingTimer -= Time.deltaTime;
				if (_loadingTimer <= 0f)
				{
                    _loadingRequired = true;
				}
			}
			if (_loadingRequired)
			{
				StartCoroutine(internalLoadFromCloud(App.Player));
				return;
			}
		    if (_updateTimer > 0f)
		    {
		        _updateTimer -= Time.deltaTime;
		        if (_updateTimer <= 0f)
		        {
		            _updateRequired = true;
		        }
		    }
            // _userData stays null until a load succeeds, so a save requested earlier waits for
            // it.
            if (_updateRequired && _userData != null)
            {
				StartCoroutine(internalSaveToCloud(App.Player));
				return;
			}
		}

		void OnApplicationFocus(bool value)
		{
		    if (!value)
		    {
                _loadingRequired = true;
            }
        }

	    void OnEnable()
		{
			Events.Notification<Events.PlayerEvent>.AddListener(this);
		}

		void OnDisable()
		{
			Events.Notification<Events.PlayerEvent>.RemoveListener(this);
		}
        #endregion

        #region Internal

		/// <summary>
		/// With no profile id it returns before touching any flag, so a pending save stays pending
		/// and is tried again next frame.
		/// </summary>
		IEnumerator internalSaveToCloud(IPlayer player, System.Action<bool> callback = null)
		{
		    if (string.IsNullOrEmpty(player.ProfileId))
		    {
                callback?.Invoke(false);
				yield break;
			}
            _syncing = true;

            // Cleared before the upload, so an update arriving during the upload requests another
            // save afterwards.
            _updateRequired = false;


            var userId = player.ProfileId;
            Debug.Log("Saving progress to cloud...");

            _userData["userId"] = userId;
	        _userData["progress"] = ((ISyncData)player.Progress).GetSyncData(_serializer);

            var t = _userData.SaveAsync();

            while (!t.IsCompleted)
                yield return null;

            // On failure the request flag stays cleared, and the retry timer requests the save
            // again later.
            if (t.IsFaulted || t.IsCanceled)
            {
                Debug.LogWarning("Saving progress to cloud failed.");
                _updateTimer = tryingDelay;
                callback?.Invoke(false);
            }
            else
            {
                Debug.Log("Saving progress to cloud success.");
                callback?.Invoke(true);
            }

		    _syncing = false;
		}

        IEnumerator internalLoadFromCloud(IPlayer player, System.Action<bool> callback = null)
        {
            if (string.IsNullOrEmpty(player.ProfileId))
            {
                callback?.Invoke(false);
                yield break;
            }

            Debug.Log("Loading progress from cloud...");
            _syncing = true;

            _loadingRequired = false;
            // Cleared so no save can write to the previous record during this load. After a failed
            // load it stays null until a later load succeeds.
            _userData = null;


            var userId = player.ProfileId;

            ParseQuery<ParseObject> q = ParseObject.GetQuery("userData");
            q = q.WhereEqualTo("userId", userId);

            var t = q.FirstOrDefaultAsync();
            while (!t.IsCompleted)
                yield return null;

            if (t.IsFaulted || t.IsCanceled)
            {
                Debug.LogWarning("Loading progress from cloud faulted");
                _loadingTimer = tryingDelay;
                callback?.Invoke(false);
            }
            else
            {
                Debug.Log("Loading progress from cloud success");
                // A found record overwrites local progress from its "progress" field and announces
                // PROGRESS_SYNCHRONIZED. With no record, a new one is created for this user.
                // Either way a save follows to push the current progress.
                if (t.Result != null)
                {
                    _userData = t.Result;
                    ((ISyncData)player.Progress).SetSyncData(_serializer, _userData.Get<string>("progress"));
                    Events.Notification<Events.PlayerEvent>.Notify(new Events.PlayerEvent(player, Events.PlayerEvent.PROGRESS_SYNCHRONIZED));
                }
                else
                {
                    _userData = new ParseObject("userData");
                    _userData["userId"] = userId;
                }
                _updateRequired = true;
                callback?.Invoke(true);
            }
            _syncing = false;
        }

		#endregion

		#region Fields
		/// <summary>
		/// Starts true, but no save runs before the first load sets _userData.
		/// </summary>
		bool _updateRequired = true;
		bool _syncing = false;

		#endregion

		#region Loading fields
		[SerializeField]
		float tryingDelay = 30f;
		bool _loadingRequired = true;
		float _loadingTimer;
        #endregion

        #region Update fields
        float _updateTimer;
		#endregion

		#region Parse properties
		ParseObject _userData;
		#endregion

		#region Serializer
		IObjectSerializer _serializer = new Object2JsonSerializer();
		#endregion
    }
}
