using Project;
using Project.Analytics;
using Project.Buttons;
using Project.Services;
using Project.Shop;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rate popup on the result screen's buttons, and analytics through the Flurry service.</summary>
	public class RateAndAnalyticsTests : TestBase
	{
		/// <summary>A finished round of the game played in the given scene, with the given stars.</summary>
		static void PlayRound(string sceneName, bool fiveStars)
		{
			Project.Game game = ScriptableObject.CreateInstance<Project.Game>();
			game.name = sceneName;
			game.sceneName = sceneName;
			foreach (DifficultyParameters p in game.difficulty.GetParametersList())
				p.scoreToComplete = 100;
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));
			Gameplay.Context.AddScore(fiveStars ? 100 : 40);
			Gameplay.Context.Update(0f);
			Assert.Equal(fiveStars, Gameplay.Context.Stars >= 5);
		}

		static T Button<T>(params (string field, object value)[] fields) where T : CustomButton
		{
			GameObject go = new GameObject("Button");
			T button = go.AddComponent<T>();
			foreach (var f in fields) Set(button, f.field, f.value);
			return button;
		}

		static void Click(CustomButton button)
		{
			button.SendMessage("OnClick");
			Run(2f);
		}

		/// <summary>A click on the result screen's "home" button (a new screen each time: the last click left the old one).</summary>
		static void ClickHome()
		{
			Click(Button<AppRateAndNavigationButton>(("showRatePopOnClick", true), ("scenesToShowRatePopup", "Bees"),
				("navigateTo", Resources.Load<NavigationInfo>("Navigation/Main"))));
		}

		[Fact]
		public void RateButton_AsksOnTheListedGameWithFiveStars_RemindLaterAsksAgainAfterADay_DeclinedNeverAgain()
		{
			StartApp();
			PlayRound("Bees", true);

			ClickHome();
			Assert.Single(MobileNativeRateUs.Started);
			MobileNativeRateUs.Started[0].Answer(MNDialogResult.REMIND);
			Run(2f);
			Assert.Equal("Main", Application.loadedLevelName);

			ClickHome();
			Assert.Single(MobileNativeRateUs.Started);

			PlayerPrefs.SetInt("rate_pop_time", PlayerPrefs.GetInt("rate_pop_time") - 86401);
			ClickHome();
			Assert.Equal(2, MobileNativeRateUs.Started.Count);
			MobileNativeRateUs.Started[1].Answer(MNDialogResult.DECLINED);

			PlayerPrefs.SetInt("rate_pop_time", 0);
			ClickHome();
			Assert.Equal(2, MobileNativeRateUs.Started.Count);
		}

		[Fact]
		public void RunLastGameButton_WithTheRatePopupOnButFewStars_RunsTheGameAgain()
		{
			StartApp();
			StoreService.GiveItem("candy", 1);
			PlayRound("Bees", false);
			var button = Button<RunLastGameButton>(("showRatePopOnClick", true), ("scenesToShowRatePopup", "Bees"));

			Click(button);

			Assert.Empty(MobileNativeRateUs.Started);
			Assert.Equal("Bees", Application.loadedLevelName);
			Assert.Equal(0, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Flurry_SessionFollowsFocus_AndAPaidPurchaseIsLoggedWithItsGood()
		{
			StartApp();
			EngineLoop.SetFocus(false);
			EngineLoop.SetFocus(true);
			Assert.Equal(new[] { "start ", "end", "start " }, NerdFlurry.Sessions);

			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("candy_x60");
			Run(0.1f);

			NerdFlurry.LoggedEvent bought = Assert.Single(NerdFlurry.Events, e => e.Id == "buy_in_app");
			Assert.True(bought.Parameters.ContainsKey("candy_x60"));
		}
	}
}
