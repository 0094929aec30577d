using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Project;
using Project.Actions;
using Project.Analytics;

namespace Project.Adv
{
	/// <summary>
	/// Реклама
	/// Здесь хранится настройка показа рекламы и таймингов показа.
	/// При необходимости показа, вызывается NeedShowAds - показывать ли рекламу.
	/// Если да - берется первый рабочий сервис и на нем вызывается необходимый метод
	/// (принцип - сначала запрос, потом показ)
	/// </summary>
	public class AdvService
	{
		private static int _advShowCounter;
		private static float _advShowTime;
		private static bool _requested = false;

		/// <summary>
		/// Registration order is priority: GetServiceToShow returns the first service that reports
		/// the type available.
		/// </summary>
		private static List<IAdvService> _services = new List<IAdvService>();
		private static IAdvService _bannerService;

		/// <summary>
		/// Возможно ли вообще показывать рекламу
		/// </summary>
		public static bool NeedShowAds()
		{		
			// Without a configured noAdvGood, ads are always allowed.
			AdvSettings settings = AdvSettings.current;
			
			var needShowAds = true;
			
			// Предмет, наличие которого отключает рекламу
			if (needShowAds && settings.noAdvGood != null)
			{
				needShowAds = !Project.Services.StoreService.HasItem(settings.noAdvGood.itemId);
			}
			
			return needShowAds;
		}
		

		/// <summary>
		/// Возможно ли вообще показывать reward-рекламу
		/// </summary>
		public static bool NeedShowRewardAds()
		{		
			AdvSettings settings = AdvSettings.current;
			
			var needShowAds = true;
			
			// Предмет, наличие которого отключает reward-рекламу
			if (needShowAds && settings.noRewardAdvGood != null)
			{
				needShowAds = !Project.Services.StoreService.HasItem(settings.noRewardAdvGood.itemId);
			}
			
			return needShowAds;
		}
		
		/// <summary>
		/// Доступна ли реклама для показа
		/// </summary>
		public static bool IsAdsAvailable(AdType adsType)
		{
			// Reward ads are gated by a separate item. Ad-free buyers can still watch rewarded
			// video unless they also own noRewardAdvGood.
			if (adsType == AdType.Reward) 
			{
				if (!NeedShowRewardAds())
					return false;

				var serv = GetServiceToShow(AdType.Reward);
				if (serv != null)
					return serv.IsAvailable(AdType.Reward);

				return false;
			}
			
			if (!NeedShowAds())
				return false;

			var service = GetServiceToShow(adsType);
			
			if (service != null)
			{
				return service.IsAvailable(adsType);
			}
			
			return false;
		}

		/// <summary>
		/// Кэширование рекламы в сервисах (кроме баннеров)
		/// </summary>
		/// <param name="adType">Ad type.</param>
		public static void Request(AdType adType)
		{
			if (_services.Count == 0)
				return;

			foreach (var service in _services)
				service.Request(adType);
			Debug.Log("REQUEST ADS " + adType.ToString());
		}
		
		/// <summary>
		/// Duplicates are ignored, so the analytics handler is attached once per service.
		/// RemoveService detaches it.
		/// </summary>
		public static void AddService(IAdvService service)
		{
			if (!_services.Contains(service))
			{
				_services.Add(service);

				service.OnAdFinished += LogResultAnalytics;
			}
		}
		
		public static void RemoveService(IAdvService service)
		{
			if (_services.Contains(service))
			{
				_services.Remove(service);
				
				service.OnAdFinished -= LogResultAnalytics;
			}
		}
		
		/// <summary>
		/// Показ рекламы. Этот метод вызывается для рекламы interstitial при переходе из уровня в уровень
		/// </summary>
		public static void ShowAdv()
		{
			if (!NeedShowAds()) {
				return;
			}
			
			var service = GetServiceToShow(AdType.Interstitial);
			if (service != null)
			{
				service.ShowAdv();
			}
		}

		public static bool ShowRewardAdv(IRewardAdvListener listener)
		{
			if (!NeedShowRewardAds()) {
				return false;
			}
			
			var service = GetServiceToShow(AdType.Reward);
			
			if (service != null)
			{
				return service.ShowRewardAdv(listener);
			}
			
			return false;
		}
		
		/// <summary>
		/// Показать OfferWall
		/// </summary>
		public static void ShowOfferwall()
		{
			if (!NeedShowAds()) {
				return;
			}

			var service = GetServiceToShow(AdType.Offerwall);
			
			if (service != null)
			{
				service.ShowOfferwall();
			}
		}

		public static void LogResultAnalytics(string service, AdStatus result)
		{
		}

		/// <summary>
		/// Returns null when no registered service has the type ready.
		/// </summary>
		public static IAdvService GetServiceToShow(AdType adType)
		{
			foreach (var service in _services)
			{
				if (service.IsAvailable(adType))
				{
					return service;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Показать баннер
		/// </summary>
		public static void ShowBanner()
		{
			if (!NeedShowAds()) {
				return;
			}

			var service = GetServiceToShow(AdType.Banner);
			Debug.Log("AdvService ShowBanner");
			if (service != null)
			{
				Debug.Log("AdvService Service is not null =)");
				service.ShowBanner();
				// Remembers which service showed the banner, so HideBanner reaches it even if
				// another service later becomes first in line.
				_bannerService = service;
			} else
			{
				Debug.Log("AdvService Service is null =(");
			}
		}
		
		/// <summary>
		/// Скрыть баннер
		/// </summary>
		public static void HideBanner()
		{
			// Does nothing unless a banner was shown through ShowBanner earlier.
			if (_bannerService != null)
			{
				_bannerService.HideBanner();
			}
		}
	}

}
