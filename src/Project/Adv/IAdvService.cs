/*
 * Ad provider contract: Init with keys, Request and check availability per AdType, show each
 * format, and report outcomes through OnAdFinished.
 */
using System;

namespace Project.Adv
{
	public interface IAdvService
	{
		bool IsAvailable(AdType adType);
		string GetName();
		void Init(string[] keys);
		void Request(AdType adType);
		void ShowAdv();
		void ShowBanner();
		void HideBanner();
		bool ShowRewardAdv(IRewardAdvListener listener);
		void ShowOfferwall();
		Action<string, AdStatus> OnAdFinished
		{
			get;
			set;
		}
	}
}
