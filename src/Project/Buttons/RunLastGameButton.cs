/*
 * Restart button that may show the native rate prompt before rerunning the current game. The
 * answer is kept in rate_popup and the time of the last showing in rate_pop_time.
 */
using Project.Controllers;
using System;
using UnityEngine;

namespace Project.Buttons
{
	public class RunLastGameButton : CustomButton
	{
		[SerializeField]
		bool showRatePopOnClick;

		[SerializeField]
		bool showAdsOnClick;

		[SerializeField]
		string scenesToShowRatePopup;

		protected override void DoOnClick()
		{
			// rate_popup holds 0 while unanswered, 1 after Remind, and 2 after Rated or Declined,
			// which ends prompting.
			bool dontLike = PlayerPrefs.GetInt("rate_popup", 0) == 1;
			bool rate = PlayerPrefs.GetInt("rate_popup", 0) == 2;
			var title = LocalizationController.GetText("rate_popup_title");
			bool isTitleSet = !string.IsNullOrEmpty(title);

			if(showRatePopOnClick && (!rate && isTitleSet))
			{
				if(dontLike)
				{
					int now = GetUnixTimeSeconds();
					int last = PlayerPrefs.GetInt("rate_pop_time", 0);
					// On the Remind path, the prompt repeats only after more than 86400 s. If it
					// was last shown at 1000, now must be at least 87401.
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
					// The first prompt needs the current scene to match scenesToShowRatePopup and
					// a result of 5 stars or more.
					if(ctx.Game.sceneName.Equals(scenesToShowRatePopup) && ctx.Stars >= 5)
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
		/// Unix time in whole UTC seconds, cast to int.
		/// </summary>
		static int GetUnixTimeSeconds()
		{
			return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		/// <summary>
		/// Shows the ad (only for results under 5 stars) and then always runs the game again, so
		/// every path that calls this restarts it.
		/// </summary>
		void ShowAdv()
		{
			if(showAdsOnClick && Gameplay.Context.Stars < 5)
			{
				Game game = Gameplay.Context.Game;
				if(game != null)
				{
					bool showAd = true;

					// Games named in ignoreAdsOnEasyModeGames skip the ad only on Easy difficulty.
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
			App.RunGame(Gameplay.Context.Game, false, true);
		}

		/// <summary>
		/// Only records the answer and never calls ShowAdv, so after the prompt is shown this click
		/// does not rerun the game.
		/// </summary>
		void OnRatePopUpClose(MNDialogResult result)
		{
			switch (result)
			{
				case MNDialogResult.RATED:
					Debug.Log("Rate Option picked");
					PlayerPrefs.SetInt("rate_popup", 2);
					break;
				case MNDialogResult.REMIND:
					Debug.Log("Remind Option picked");
					PlayerPrefs.SetInt("rate_popup", 1);
					break;
				case MNDialogResult.DECLINED:
					Debug.Log("Declined Option picked");
					PlayerPrefs.SetInt("rate_popup", 2);
					break;
			}
		}
	}
}
