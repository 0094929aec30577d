// Stand-in for the Appodeal ads SDK for Unity: ads load on cache (or by auto-cache at initialize), a shown ad stays on screen for its play time on the frame loop and calls its listener back as shown, finished and closed.
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface ISkippableVideoAdListener
	{
		void onSkippableVideoLoaded();
		void onSkippableVideoFailedToLoad();
		void onSkippableVideoShown();
		void onSkippableVideoFinished();
		void onSkippableVideoClosed();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int NONE = 0;
		public const int INTERSTITIAL = 1;
		public const int SKIPPABLE_VIDEO = 2;
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int REWARDED_VIDEO = 128;

		/// <summary>How long (unscaled seconds) an interstitial stays up before the user closes it, and how long a video plays.</summary>
		public static float interstitialSeconds = 3f, videoSeconds = 5f;

		static int initialized, loaded, confirmed, autoCacheOff;
		static IInterstitialAdListener interstitialListener;
		static ISkippableVideoAdListener skippableListener;
		static IRewardedVideoAdListener rewardedListener;
		static AdScreen screen;
		static GameObject sdk;

		/// <summary>A new run of the app (EngineLoop.Reset): the SDK not started, the test's settings as they begin.</summary>
		internal static void ResetSdk()
		{
			interstitialSeconds = 3f;
			videoSeconds = 5f;
			sdk = null;
			Forget();
		}

		/// <summary>The SDK lives for one run of the app: after the engine is reset (a new start) it begins again from nothing.</summary>
		static void Fresh()
		{
			if (sdk != null) return;
			sdk = new GameObject("Appodeal SDK");
			Object.DontDestroyOnLoad(sdk);
			Forget();
		}

		static void Forget()
		{
			initialized = loaded = confirmed = autoCacheOff = 0;
			interstitialListener = null;
			skippableListener = null;
			rewardedListener = null;
			screen = null;
			Shown.Clear();
			BannerShowing = false;
			NoFill = false;
		}

		/// <summary>Set by a test: the ad network has no ad to give, so nothing loads.</summary>
		public static bool NoFill;

		/// <summary>What the SDK was asked: every full-screen ad shown (by type), the ad on screen now (0 for none), the banner.</summary>
		public static readonly List<int> Shown = new List<int>();
		public static int Showing { get { return screen != null ? screen.type : NONE; } }
		public static bool BannerShowing { get; private set; }

		public static void initialize(string appKey, int adTypes)
		{
			Fresh();
			initialized = adTypes & ~(SKIPPABLE_VIDEO & ~confirmed);
			Debug.Log("Appodeal: initialize " + appKey + " for " + initialized);
			Load(initialized & ~autoCacheOff);
		}

		public static void confirm(int adTypes) { Fresh(); confirmed |= adTypes; }

		public static void setAutoCache(int adTypes, bool autoCache)
		{
			Fresh();
			if (autoCache) autoCacheOff &= ~adTypes;
			else autoCacheOff |= adTypes;
		}

		public static void cache(int adTypes) { Fresh(); Load(adTypes & initialized); }

		public static bool isLoaded(int adTypes) { Fresh(); return (loaded & adTypes) != 0; }

		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { Fresh(); interstitialListener = listener; }
		public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener) { Fresh(); skippableListener = listener; }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { Fresh(); rewardedListener = listener; }

		static void Load(int adTypes)
		{
			if (NoFill) return;
			loaded |= adTypes;
			if ((adTypes & INTERSTITIAL) != 0 && interstitialListener != null) interstitialListener.onInterstitialLoaded();
			if ((adTypes & SKIPPABLE_VIDEO) != 0 && skippableListener != null) skippableListener.onSkippableVideoLoaded();
			if ((adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null) rewardedListener.onRewardedVideoLoaded();
		}

		/// <summary>Shows a loaded ad of the given types (an interstitial before a skippable video); a banner type shows the banner. False when none is loaded or a full-screen ad is already up.</summary>
		public static bool show(int adTypes)
		{
			Fresh();
			if ((adTypes & (BANNER | BANNER_BOTTOM)) != 0)
			{
				if (!isLoaded(BANNER)) return false;
				BannerShowing = true;
				return true;
			}
			if (screen != null) return false;
			int type = isLoaded(adTypes & INTERSTITIAL) ? INTERSTITIAL : isLoaded(adTypes & SKIPPABLE_VIDEO) ? SKIPPABLE_VIDEO : isLoaded(adTypes & REWARDED_VIDEO) ? REWARDED_VIDEO : NONE;
			if (type == NONE) return false;
			loaded &= ~type;
			Shown.Add(type);
			Debug.Log("Appodeal: show " + type);
			screen = sdk.AddComponent<AdScreen>();
			screen.type = type;
			screen.left = type == INTERSTITIAL ? interstitialSeconds : videoSeconds;
			if (type == INTERSTITIAL && interstitialListener != null) interstitialListener.onInterstitialShown();
			if (type == SKIPPABLE_VIDEO && skippableListener != null) skippableListener.onSkippableVideoShown();
			if (type == REWARDED_VIDEO && rewardedListener != null) rewardedListener.onRewardedVideoShown();
			return true;
		}

		public static void hide(int adTypes)
		{
			Fresh();
			if ((adTypes & (BANNER | BANNER_BOTTOM)) != 0) BannerShowing = false;
		}

		/// <summary>The ad on screen has played to its end: a video reports finished, then the ad closes and, with auto-cache, the next one loads.</summary>
		internal static void End(AdScreen ended)
		{
			if (ended != screen) return;
			screen = null;
			Object.Destroy(ended);
			int type = ended.type;
			if (type == INTERSTITIAL && interstitialListener != null) interstitialListener.onInterstitialClosed();
			if (type == SKIPPABLE_VIDEO && skippableListener != null) { skippableListener.onSkippableVideoFinished(); skippableListener.onSkippableVideoClosed(); }
			if (type == REWARDED_VIDEO && rewardedListener != null) { rewardedListener.onRewardedVideoFinished(1, "reward"); rewardedListener.onRewardedVideoClosed(); }
			if ((autoCacheOff & type) == 0) Load(type);
		}
	}

	/// <summary>The full-screen ad while it plays; it counts unscaled time, so a paused game does not hold it.</summary>
	internal class AdScreen : MonoBehaviour
	{
		internal int type;
		internal float left;

		void Update()
		{
			left -= Time.unscaledDeltaTime;
			if (left <= 0f) Appodeal.End(this);
		}
	}
}
