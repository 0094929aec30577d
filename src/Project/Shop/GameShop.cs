/*
 * A static registry of IGameShop services that routes shop calls to them. Purchases go only to the
 * first registered service, while restore and refresh go to every service in registration order.
 * With no service registered every call does nothing. currentLocation is shared state that callers
 * set just before BuyItem.
 */
using System;
using System.Collections.Generic;
using Project.Shop;

namespace Project.Shop
{
    public static class GameShop
    {
        public static string
            currentLocation = string.Empty;

        static List<IGameShop> _services = new List<IGameShop> ();

        public static bool IsAvailable ()
        {
            return _services.Count > 0;
        }

        /// <summary>
        /// Null and already registered services are ignored, so each service appears at most once.
        /// </summary>
        public static void AddService (IGameShop service)
        {
            if (service == null) {
                return;
            }
            if (!_services.Contains (service)) {
                _services.Add (service);
            }
        }

        public static void RemoveService (IGameShop service)
        {
            if (service == null) {
                return;
            }
            _services.Remove (service);
        }

        public static void BuyItem (string itemId)
        {
            if (_services.Count > 0) {
                // Registration order decides which service handles purchases; removing the first
                // one hands purchases to the next.
                _services [0].BuyItem (itemId);
            }
        }

        public static void RestorePurchases ()
        {
            foreach (var service in _services) {
                service.RestorePurchases ();
            }
        }

        public static void RefreshItems ()
        {
            foreach (var service in _services) {
                service.RefreshItems ();
            }
        }
    }
}
