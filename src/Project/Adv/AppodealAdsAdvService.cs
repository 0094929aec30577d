/*
 * Adapts the Appodeal SDK to the IAdvService interface. Init configures caching and starts the
 * SDK, and IsAvailable and ShowAds check the loaded state per ad type. The SDK callbacks mute game
 * sound while an ad is shown and unmute it on close. For rewarded video, the listener given to
 * ShowRewardAdv is stored and told of completion when the SDK reports the video finished.
 */
using System;
using AppodealAds.Unity.Api;
using UnityEngine;
using AppodealAds.Unity.Common;

namespace Project.Adv
{
	public class AppodealAdsAdvService : MonoBehaviour, IAdvService, IInterstitialAdListener, IRewardedVideoAdListener, ISkippableVideoAdListener
	{
		public Action<string, AdStatus> OnAdFinished { get; set; }
		
		[SerializeField]
		[Header("Appodeal Options")]
		private string publisherIdAndroid;
		[SerializeField]
		private string publisherIdiOS;
		[SerializeField]
		private bool autoCacheInterstitial = true;
		[SerializeField]
		private bool autoCacheReward = true;

		/// <summary>
		/// Set by ShowRewardAdv and cleared after the first finished callback, so each listener is
		/// notified at most once.
		/// </summary>
		private IRewardAdvListener _rewardListener;

		private string _debugText = "NO LOGS";

		#region Interface impl
		
		/// <summary>
		/// Offerwall is never reported as available, so AdvService.GetServiceToShow never picks
		/// this service for it.
		/// </summary>
		bool IAdvService.IsAvailable(AdType adType)
		{
			switch (adType)
			{
			case AdType.Interstitial:
				return Appodeal.isLoaded(1);
			case AdType.Reward:
				return Appodeal.isLoaded(128);
			case AdType.Offerwall:
				return false;
			case AdType.Banner:
				
				return Appodeal.isLoaded(4);
			default:
				return false;
			}
		}
		
		void IAdvService.ShowAdv()
		{
			ShowAds(AdType.Interstitial);
		}
		
		void IAdvService.ShowOfferwall()
		{
		}
		
		/// <summary>
		/// Rewarded callbacks are registered at show time so they route to this instance. The
		/// return value says whether a loaded video was shown.
		/// </summary>
		bool IAdvService.ShowRewardAdv(IRewardAdvListener listener)
		{
			_rewardListener = listener;
			Appodeal.setRewardedVideoCallbacks (this);
			return ShowAds(AdType.Reward);
		}
		
		/// <summary>
		/// The auto-cache switches are applied before initialize so the SDK starts with them.
		/// Skippable video is confirmed before initialize as well.
		/// </summary>
		void IAdvService.Init(string[] keys)
		{
			Debug.Log("Init Appodeal");
			
			string appKey = publisherIdAndroid;

			if (!autoCacheInterstitial) {
				Appodeal.setAutoCache(3, false);
			}
			
			if (!autoCacheReward) {
				Appodeal.setAutoCache(128, false);
			}
			
			Appodeal.confirm (Appodeal.SKIPPABLE_VIDEO);
			Appodeal.initialize(appKey, 135);
			Appodeal.setInterstitialCallbacks(this);
			Appodeal.setSkippableVideoCallbacks(this);
		}
		
		/// <summary>
		/// Caches manually only. When auto-caching is on for a type, this returns at once;
		/// otherwise it caches each needed format not yet loaded. Interstitial requests also cache
		/// skippable video, because ShowAds accepts either one for an interstitial.
		/// </summary>
		void IAdvService.Request(AdType adType)
		{
			switch (adType)
			{
			case AdType.Interstitial:
			{
				if (autoCacheInterstitial) return;
				
				if (!Appodeal.isLoaded(Appodeal.INTERSTITIAL))
				{
					Appodeal.cache(Appodeal.INTERSTITIAL);
				}
				
				if (!Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO))
				{
					Appodeal.cache(Appodeal.SKIPPABLE_VIDEO);
				}
			} break;
			case AdType.Reward:
			{
				if (autoCacheReward) return;
				
				if (!Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
				{
					Appodeal.cache(Appodeal.REWARDED_VIDEO);
				}
			} break;
			case AdType.Offerwall:
			{
				// Appodeal not support Offerwall reqest()
			} break;
			default:
			{
				// Appodeal not support Banner.
			} break;
			}
		}

		string IAdvService.GetName()
		{
			return "appodeal";
		}

		#endregion

		#region IAppodealBannerAd impl
		
		public void ShowBanner()
		{
			ShowAds(AdType.Banner);
		}
		
		public void HideBanner()
		{
			HideAds(AdType.Banner);
		}
		
		#endregion

		#region SkpippebleVideo Callbacks
		public void onSkippableVideoLoaded()
		{
		}
		
		public void onSkippableVideoFailedToLoad()
		{
		}
		
		public void onSkippableVideoShown()
		{
			SoundManager.Instance.MuteAllSources (true);
		}
		
		public void onSkippableVideoFinished()
		{
		}

		/// <summary>
		/// Restores the sound muted in onSkippableVideoShown, then offers the no-ads popup if one
		/// exists in the scene.
		/// </summary>
		public void onSkippableVideoClosed()
		{
			SoundManager.Instance.MuteAllSources (false);
			if (NoadsFirstTimePopupController.Instance != null)
				NoadsFirstTimePopupController.Instance.Show ();
		}
		#endregion
		
		#region Interstitial Callbacks
		public void onInterstitialLoaded()
		{
		}
		
		public void onInterstitialFailedToLoad()
		{
		}
		
		public void onInterstitialShown()
		{
			SoundManager.Instance.MuteAllSources (true);
		}
		
		public void onInterstitialClosed()
		{
			SoundManager.Instance.MuteAllSources (false);
			if (NoadsFirstTimePopupController.Instance != null)
				NoadsFirstTimePopupController.Instance.Show ();
		}
		
		public void onInterstitialClicked()
		{
		}
		#endregion
		
		#region RewardVideo Callbacks

		public void onRewardedVideoLoaded()
		{
		}
		
		public void onRewardedVideoFailedToLoad()
		{
		}
		
		public void onRewardedVideoShown()
		{
			SoundManager.Instance.MuteAllSources (true);
		}
		
		/// <summary>
		/// Reports success whatever amount and name the SDK passes. With no stored listener, the
		/// callback has no effect.
		/// </summary>
		public void onRewardedVideoFinished(int amount, string name)
		{
			if (_rewardListener != null)
			{
				_rewardListener.OnAdvCompleted(true);
				_rewardListener = null;
			}
		}

		public void onRewardedVideoClosed()
		{
			SoundManager.Instance.MuteAllSources (false);
		}
		#endregion

		/// <summary>
		/// Returns true only when the matching format was loaded and a show call was made.
		/// Offerwall and unknown types always return false.
		/// </summary>
		public bool ShowAds(AdType format)
		{
			switch (format)
			{
			case AdType.Interstitial:
			{
				// Either a loaded skippable video or a loaded interstitial is enough to attempt
				// the show.
				if (Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO) || Appodeal.isLoaded(Appodeal.INTERSTITIAL))
				{
					Appodeal.show(3);
					return true;
				}
			} break;
			case AdType.Banner:
			{
				Debug.Log ("Show Banner");
				// The banner is shown at the bottom only once it has loaded, and HideAds hides
				// that same bottom position.
				if (Appodeal.isLoaded(Appodeal.BANNER))
				{
					Appodeal.show(Appodeal.BANNER_BOTTOM);
					return true;
				}
			} break;
			case AdType.Reward:
			{
				if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
				{
					Appodeal.show(Appodeal.REWARDED_VIDEO);
					return true;
				}
				
			} break;
			case AdType.Offerwall:
			{
				// not supported yet.
			} break;
			default: break;
			}
			
			return false;
		}

		private void HideAds(AdType format)
		{
			switch (format) 
			{
			case AdType.Banner:
			{
				Appodeal.hide(Appodeal.BANNER_BOTTOM);
			} break;
			default : break;
			}
		}
	}
}
