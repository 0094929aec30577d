/*
 * On each scene load, compares the loaded scene name with the scene lists in AdvSettings. A match
 * requests interstitial, reward or offerwall ads, and the banner is shown or hidden to match.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Adv
{
	public class AdvController : MonoBehaviour
	{
		private int _processedRequests;
		
		/// <summary>
		/// Requests go to every registered service through AdvService. The banner is hidden in any
		/// scene not in showBannerScenes, so leaving a banner scene removes it.
		/// </summary>
		void OnLevelWasLoaded(int levelId)
		{
			AdvSettings advSettings = AdvSettings.current;

			print ("Load level " + Application.loadedLevelName);

			// Show interstitial
			var showAdScenes = new List<string>();
			showAdScenes.AddRange(advSettings.showAfterScenes);
			
			if (showAdScenes.Contains(Application.loadedLevelName))
			{
				print ("Start load " + AdType.Interstitial.ToString());

				AdvService.Request(AdType.Interstitial);
			}
			
			// Cache reward video
			var rewardScenes = new List<string>();
			rewardScenes.AddRange(advSettings.loadRewardScenes);
			
			if (rewardScenes.Contains(Application.loadedLevelName))
			{
				AdvService.Request(AdType.Reward);

				print ("Start load " + AdType.Reward.ToString());
			}
			
			// Cache Offerwall video
			var offerwallScenes = new List<string>();
			offerwallScenes.AddRange(advSettings.loadOfferwallScenes);
			
			if (offerwallScenes.Contains(Application.loadedLevelName))
			{
				AdvService.Request(AdType.Offerwall);

				print ("Start load " + AdType.Offerwall.ToString());
			}

			var showBannerScenes = new List<string>();
			showBannerScenes.AddRange(advSettings.showBannerScenes);
			
			// A scene may appear in several lists, and it then gets every matching request.
			if (showBannerScenes.Contains(Application.loadedLevelName))
			{
				print ("AdvController show Banner");
				AdvService.ShowBanner();
			} else {
				AdvService.HideBanner();
			}
		}
	}
}
