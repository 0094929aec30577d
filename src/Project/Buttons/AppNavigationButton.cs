/*
 * On click, plays a sound for Settings or Main targets, may show an ad when a game is active, then
 * always navigates.
 */
using UnityEngine;

namespace Project.Buttons
{
	public class AppNavigationButton : CustomButton
	{
		[SerializeField]
		bool showAdsOnClick;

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
			if(showAdsOnClick)
			{
				Game game = Gameplay.Context.Game;
				if(game != null)
				{
					bool showAd = true;

					// The ad is skipped only when the current game is listed by name and the
					// difficulty is Easy. Listed games on other difficulties still show the ad.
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

	}
}
