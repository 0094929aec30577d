/*
 * Fans analytics calls out to every registered IAnalyticsService. Each static method loops over
 * the shared list and forwards its arguments unchanged, so events reach every back end in
 * registration order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Project.Analytics 
{
	/// <summary>
	/// A serializable name and value pair for analytics parameters, visible only inside this
	/// assembly.
	/// </summary>
	[Serializable]
	internal class AnalyticsParameter
	{
		public string name;
		public string value;
	}
	
	public class AnalyticsService 
	{
		private static List<IAnalyticsService> _services = new List<IAnalyticsService>();
		
		/// <summary>
		/// Null and already registered services are ignored, so each back end receives each event
		/// only once.
		/// </summary>
		public static void AddService(IAnalyticsService service)
		{
			if (service == null)
				return;
			
			if (_services.Contains(service))
				return;
			
			_services.Add(service);
		}
		
		public static void RemoveService(IAnalyticsService service)
		{
			if (service == null)
				return;
			
			// Removing a service that was never registered does nothing.
			_services.Remove(service);
		}
		
		public static void StartSession()
		{
			foreach (var service in _services)
			{
				service.StartSession();
			}
		}
		
		public static void EndSession()
		{
			foreach (var service in _services)
			{
				service.EndSession();
			}
		}
		
		/// <summary>
		/// With no services registered, every forwarding method here does nothing.
		/// </summary>
		public static void LogEvent(string eventId, bool timed = false)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, timed);
			}
		}
		
		public static void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, parameters, timed);
			}
		}
		
		public static void LogEvent(string eventId, Dictionary<string, object> parameters, bool timed = false)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, parameters, timed);
			}
		}
		
		public static void LogEvent(string eventId, Hashtable parameters)
		{
			foreach (var service in _services)
			{
				service.LogEvent(eventId, parameters);
			}
		}
		
		public static void EndTimedEvent(string eventId)
		{
			foreach (var service in _services)
			{
				service.EndTimedEvent(eventId);
			}
		}
	}
}
