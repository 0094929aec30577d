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
		/// <summary>The app object of the first scene with its store service, run until the store is initialised.</summary>
		static void StartStore()
		{
			GameObject app = new GameObject("App");
			app.AddComponent<SoomlaStoreService>();
			Run(0.1f);
			Assert.True(StoreService.IsAvailable() && GameShop.IsAvailable());
		}

		[Fact]
		public void Store_PurchaseWithRealMoney_AnswersUnpaidAndLeavesTheBalance()
		{
			StartStore();
			StoreService.GiveItem("candy", 2);
			GameShop.BuyItem("candyPack");
			Run(0.1f);
			Assert.Equal(2, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Store_PaidPack_GivesItsAmountAndTheBalanceSurvivesARestart()
		{
			StartStore();
			StoreService.GiveItem("candy", 2);
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("candyPack");
			Assert.Equal(12, StoreService.GetBalance("candy"));
			EngineLoop.Reset(true);
			StartStore();
			Assert.Equal(12, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Store_RestoreAfterANewInstall_OwnsThePaidFullVersionAgain()
		{
			StartStore();
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("fullVersion");
			Assert.True(StoreService.HasItem("fullVersion"));
			EngineLoop.Reset();
			StartStore();
			Assert.False(StoreService.HasItem("fullVersion"));
			GameShop.RestorePurchases();
			Assert.True(StoreService.HasItem("fullVersion"));
			// The full version makes the candies unlimited.
			Assert.Equal(999, StoreService.GetBalance("candy"));
		}
	}
}
