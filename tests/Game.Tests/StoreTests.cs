using Project.Services;
using Project.Shop;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The store service as the program holds it: goods from Resources/Goods, Soomla stand-in underneath.</summary>
	public class StoreTests : TestBase
	{
		/// <summary>The program started: its app object holds the store service.</summary>
		static void StartStore()
		{
			StartApp();
			Assert.True(StoreService.IsAvailable() && GameShop.IsAvailable());
		}

		[Fact]
		public void Store_PurchaseWithRealMoney_AnswersUnpaidAndLeavesTheBalance()
		{
			StartStore();
			StoreService.GiveItem("candy", 2);
			GameShop.BuyItem("candy_x60");
			Run(0.1f);
			Assert.Equal(2, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Store_PaidPack_GivesItsAmountAndTheBalanceSurvivesARestart()
		{
			StartStore();
			StoreService.GiveItem("candy", 2);
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("candy_x60");
			Assert.Equal(62, StoreService.GetBalance("candy"));
			EngineLoop.Reset(true);
			StartStore();
			Assert.Equal(62, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Store_RestoreAfterANewInstall_OwnsThePaidLifetimeGoodAgain()
		{
			StartStore();
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("no_ads");
			Assert.True(StoreService.HasItem("no_ads"));
			EngineLoop.Reset();
			StartStore();
			Assert.False(StoreService.HasItem("no_ads"));
			GameShop.RestorePurchases();
			Assert.True(StoreService.HasItem("no_ads"));
		}
	}
}
