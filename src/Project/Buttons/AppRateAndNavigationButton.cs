/*
 * Navigation button that may first show a native rate prompt and records the player's answer in
 * PlayerPrefs. Every path that shows no prompt goes through ShowAdv, which may show an ad and then
 * navigates.
 */
using System;
using UnityEngine;

namespace Project.Buttons
{
	public class AppRateAndNavigationButton : CustomButton
	{
		[SerializeField]
		bool showAdsOnClick;

		[SerializeField]
		bool showRatePopOnClick;

		[SerializeField]
		string scenesToShowRatePopup;

		[SerializeField]
		NavigationInfo navigateTo;

		protected override void DoOnClick()
		{
			switch (navigateTo.sceneName)
			{
				case "Settings":
					SoundManager.Instance.PlaySound("settings_button");
					break;
				case "Main":
					SoundManager.Instance.PlaySound("home_button");
					break;
			}

			// rate_popup holds 0 before any answer, 1 after Remind, and 2 after Rated or Declined.
			// A value of 2 stops the prompt for good.
			bool dontLike = PlayerPrefs.GetInt("rate_popup", 0) == 1;
			bool rate = PlayerPrefs.GetInt("rate_popup", 0) == 2;
			var title = Controllers.LocalizationController.GetText("rate_popup_title");
			// An empty localized title turns the prompt off.
			bool isTitleSet = !string.IsNullOrEmpty(title);
			if(showRatePopOnClick && (!rate && isTitleSet))
			{
				if(dontLike)
				{
					int now = GetUnixTimeSeconds();
					int last = PlayerPrefs.GetInt("rate_pop_time", 0);
					// After Remind, the prompt repeats only once more than 86400 s have passed. If
					// it was last shown at 1000, the click must come at 87401 or later.
					if(now - last > 86400)
					{
						PlayerPrefs.SetInt("rate_pop_time", GetUnixTimeSeconds());
						NativePopups.ShowRatePopup(OnRatePopUpClose);					
					}
					else
					{
						ShowAdv();
					}
				}
				else
				{
					var ctx = Gameplay.Context;
					// Before any answer, the prompt needs the current scene to equal
					// scenesToShowRatePopup and a result of at least 5 stars.
					if(ctx.Game != null && ctx.Game.sceneName.Equals(scenesToShowRatePopup) && ctx.Stars >= 5)
					{
						PlayerPrefs.SetInt("rate_pop_time", GetUnixTimeSeconds());
						NativePopups.ShowRatePopup(OnRatePopUpClose);					
					}
					else
					{
						ShowAdv();
					}
				}
			}
			else
			{
				ShowAdv();
			}
			
		}

		/// <summary>
		/// Whole seconds since the Unix epoch in UTC, cast to int.
		/// </summary>
		static int GetUnixTimeSeconds()
		{
			return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		/// <summary>
		/// Skips the ad for listed games on Easy, and navigates either way.
		/// </summary>
		void ShowAdv()
		{
			if(showAdsOnClick)
			{
				Game game = Gameplay.Context.Game;
				if(game != null)
				{
					bool showAd = true;
					
					if(Adv.AdvSettings.current.ignoreAdsOnEasyModeGames != null)
					{
						foreach(var ignoreGame in Adv.AdvSettings.current.ignoreAdsOnEasyModeGames)
						{
							if(ignoreGame.name.Equals(game.name) && App.CurrentDifficulty.Equals(DifficultyMode.Easy))
							{
								showAd = false;
							}
						}
					}
					
					if(showAd)
					{
						Adv.AdvService.ShowAdv();
					}
				}
			}
			App.Navigate(navigateTo);
		}

		/// <summary>
		/// REMIND, DECLINED and any other result go on to ShowAdv. RATED only stores 2, so that
		/// path does not navigate.
		/// </summary>
		void OnRatePopUpClose(MNDialogResult result)
		{
			switch (result)
			{
				//rate button pressed
				case MNDialogResult.RATED:
					Debug.Log("Rate Option picked");
					PlayerPrefs.SetInt("rate_popup", 2);
					break;
				case MNDialogResult.REMIND:
					Debug.Log("Remind Option picked");
					PlayerPrefs.SetInt("rate_popup", 1);
					ShowAdv();
					break;
				case MNDialogResult.DECLINED:
					Debug.Log("Declined Option picked");
					PlayerPrefs.SetInt("rate_popup", 2);
					ShowAdv();
					break;
				default:
					ShowAdv();
					break;
			}
		}
	}
}
