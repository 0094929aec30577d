/*
 * Reports analytics to Flurry through the NerdFlurry wrapper and registers itself with
 * AnalyticsService on Start. A session opens on Start and when the app regains focus, and closes
 * on focus loss or quit. The _sessionStarted flag turns repeated start or end calls into no-ops.
 * The LogEvent overloads convert their parameters into string dictionaries before passing them on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Project.Analytics
{
	public class NerdFlurryAnalyticsService : MonoBehaviour, IAnalyticsService
	{
		[SerializeField]
		private string	androidApiKey;
		[SerializeField]
		private string	iosApiKey;

		private NerdFlurry	_flurry;
		/// <summary>
		/// True between a StartSession and the next EndSession, including on platforms where no
		/// Flurry session was actually opened.
		/// </summary>
		private bool		_sessionStarted;

		void Awake()
		{
			_flurry = new NerdFlurry();
		}
		
		// Use this for initialization
		void Start ()
		{
			StartSession();
			AnalyticsService.AddService(this);
		}

		void OnDestroy()
		{
			AnalyticsService.RemoveService(this);
		}

		void OnApplicationQuit()
		{
			EndSession();
		}

		void OnApplicationFocus(bool focused)
		{
			if(focused) StartSession();
			else		EndSession();
		}

		#region IAnalyticsService implementation
		public void StartSession()
		{
			if(_sessionStarted)
			{
				return;
			}

			_sessionStarted = true;

			// Only Android and iOS pick an API key. Elsewhere, such as in the editor, the flag is
			// still set but Flurry is not called.
			if(Application.platform == RuntimePlatform.Android)
			{
				_flurry.StartSession(androidApiKey);
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_flurry.StartSession(iosApiKey);
			}
		}

		public void EndSession()
		{
			if(!_sessionStarted)
			{
				return;
			}

			_sessionStarted = false;

			_flurry.EndSession();
		}

		public void LogEvent(string eventId, bool timed = false)
		{
			_flurry.LogEvent(eventId, timed);
		}

		public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
		{
			_flurry.LogEvent(eventId, parameters, timed);
		}

		public void LogEvent(string eventId, Dictionary<string, object> parameters, bool timed = false)
		{
			var values = new Dictionary<string, string>();
			foreach (var parameter in parameters)
				values.Add(parameter.Key, System.Convert.ToString(parameter.Value));
			_flurry.LogEvent(eventId, values, timed);
		}

		public void LogEvent(string eventId, Hashtable parameters)
		{
			var values = new Dictionary<string, string>();
			foreach (DictionaryEntry parameter in parameters)
			{
				// A table inside the table (difficulty to value) is written as its entries: Easy=307.
				var inner = parameter.Value as Hashtable;
				values.Add(parameter.Key.ToString(), inner == null ? System.Convert.ToString(parameter.Value)
					: string.Join(",", inner.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value)));
			}
			// Events logged with a Hashtable are never timed.
			_flurry.LogEvent(eventId, values, false);
		}

		public void EndTimedEvent(string eventId)
		{
			_flurry.EndTimedEvent(eventId);
		}
		#endregion
	}
}
