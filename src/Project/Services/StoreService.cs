/*
 * Static registry of store backends in which the first registered service answers every item call.
 * With none registered, balances read 0, nothing is unlimited, and take or give calls do nothing.
 * The Soomla service adds itself only after its store finishes initializing, so IsAvailable
 * reflects that readiness.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Services
{
	public class StoreService
	{	
		static List<IStoreService> _services = new List<IStoreService>();

		public static bool IsAvailable()
		{
			return _services.Count > 0;
		}

		public static void AddService(IStoreService service)
		{
			if(service == null)
			{
				return;
			}
			// Duplicates are ignored, so a service is listed at most once.
			if(_services.Contains(service))
			{
				return;
			}
			_services.Add(service);
		}

		public static void RemoveService(IStoreService service)
		{
			if(service == null)
			{
				return;
			}
			_services.Remove(service);
		}

        public static void TakeItem(string itemId, int amount = 1)
        {
			if(_services.Count > 0)
            {
				_services[0].TakeItem(itemId, amount);
			}
        }

        public static void GiveItem(string itemId, int amount = 1)
        {
			if(_services.Count > 0)
			{
				_services[0].GiveItem(itemId, amount);
			}
		}

        public static bool IsUnlimited(string itemId)
        {
            if (_services.Count > 0)
			{
				return _services[0].IsUnlimited(itemId);
			}
			return false;
		}

		public static int GetBalance(string itemId)
        {
			if (_services.Count > 0)
			{
				return _services[0].GetBalance(itemId);
			}
			return 0;
		}

		/// <summary>
		/// An unlimited item counts as owned even with a zero balance.
		/// </summary>
		public static bool HasItem(string itemId)
		{
			return GetBalance(itemId) > 0 || IsUnlimited(itemId);
		}
	}
}
