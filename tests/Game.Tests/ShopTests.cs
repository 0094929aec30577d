using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Project;
using Project.Behaviours;
using Project.Bonuses;
using Project.Bonuses.Behaviours;
using Project.Buttons;
using Project.Controllers;
using Project.Dialogs;
using Project.Events;
using Project.HUD;
using Project.Managers;
using Project.Notifications;
using Project.Services;
using Project.Shop;
using Project.Views;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop, the goods and the candy bonuses, through the objects the program and its scenes hold.</summary>
	public class ShopTests : TestBase
	{
		HttpListener internet;

		public override void Dispose()
		{
			WWW.Hosts.Clear();
			Assert.Empty(EngineLoop.Errors);
			if (internet != null) internet.Close();
		}

		/// <summary>The sites of the connection check answer: a server on this machine stands in for them.</summary>
		void Online()
		{
			internet = ServeProbedSites();
		}

		/// <summary>Frames until the answer from the network (real time) has let the game go on.</summary>
		static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++) { EngineLoop.Step(0.02f); Thread.Sleep(2); }
			Assert.True(done());
		}

		/// <summary>The sound table: each action plays a clip of its own name.</summary>
		static void Sounds(params string[] actions)
		{
			Set(SoundManager.Instance, "actionSounds", actions.Select((a, i) => new SceneActionSounds { ActionName = a, VoiceIds = new int[0], SfxVoice = new int[0], Sfx = new[] { i } }).ToArray());
			Set(SoundManager.Instance, "clips", actions.Select(a => new AudioClip { name = a }).ToArray());
		}

		static List<string> Played()
		{
			return SoundManager.Instance.GetComponents<AudioSource>().SelectMany(s => s.PlayedOneShots).Select(c => c.name).ToList();
		}

		static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		static GameObject Label(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<UILabel>();
			return go;
		}

		static string Text(Component view, string child) { return view.transform.Find(child).GetComponent<UILabel>().text; }
		static bool Shown(Component view, string child) { return view.transform.Find(child).gameObject.activeSelf; }
		static Good Good(string id) { return Resources.Load<Good>("Goods/" + id); }
		static DialogController[] Dialogs() { return UnityEngine.Object.FindObjectsOfType<DialogController>(); }

		/// <summary>A dialog asset whose prefab has no file (a blank one) unless the test registered it.</summary>
		static DialogInfo DialogAsset(string prefab)
		{
			var info = ScriptableObject.CreateInstance<DialogInfo>();
			info.prefab = Resources.Load<GameObject>(prefab);
			return info;
		}

		static void GoToShop()
		{
			App.Navigate(Resources.Load<NavigationInfo>("Navigation/Shop"));
			RunUntil(() => Application.loadedLevelName == "Shop");
		}

		/// <summary>The shop scene: the full shop's grid and its tile prefab, the spinner, the price table, the connection check.</summary>
		static GameObject ShopScene(out GameObject spinner)
		{
			GameObject tile = new GameObject("Tile");
			tile.AddComponent<BoxCollider>();
			ShopItemView view = tile.AddComponent<ShopItemView>();
			foreach (string field in new[] { "itemNameLabel", "itemPriceLabel", "itemBalanceLabel", "recommendedUI", "alreadyBuyedUI" })
				Set(view, field, Label(tile, field));
			Resources.Register("Shop/Tile", tile);

			GameObject shop = new GameObject("Shop");
			ShopView shopView = shop.AddComponent<ShopView>();
			Set(shopView, "shopItemViewPrefab", tile);
			Set(shopView, "grid", Child(shop, "Grid").AddComponent<UIGrid>());
			Set(shopView, "locationName", "shop");
			new GameObject("Prices").AddComponent<ShopItemInfo>().CurrencyInfo = Resources.Load<ShopCurrencyInfo>("Shop/ShopCurrencyInfo");
			new GameObject("Popups").AddComponent<PopupController>().DialogInfos = new DialogInfo[4];
			Set(new GameObject("Scene").AddComponent<ShopSceneController>(), "afterPurchaseNavigation", Resources.Load<NavigationInfo>("Navigation/Main"));
			spinner = new GameObject("Spinner");
			spinner.SetActive(false);
			Set(new GameObject("Processing").AddComponent<ShopProcessingUI>(), "processingUI", spinner);
			Run(0.1f);
			return shop;
		}

		static ShopItemView Tile(GameObject shop, string itemId)
		{
			return shop.GetComponentsInChildren<ShopItemView>().Single(v => v.Item.itemId == itemId);
		}

		[Fact]
		public void ShopScreen_ListsTheGoods_AnUnpaidTapFails_APaidTapGivesTheCandiesAndLeavesAfterASecond_TheAdFreeOwnersTapSkipsTheCheck()
		{
			StartApp();
			Online();
			Sounds("failBuy", "successBuy", "adsAlreadyBought");
			var button = new GameObject("ShopButton").AddComponent<ShopNavigationButton>();
			Set(button, "navigateTo", Resources.Load<NavigationInfo>("Navigation/Shop"));
			UICamera.Click(button.gameObject);
			RunUntil(() => Application.loadedLevelName == "Shop");
			GameObject spinner;
			GameObject shop = ShopScene(out spinner);

			Assert.Equal(new[] { "candy_x60", "no_ads", "full_version" }, shop.GetComponentsInChildren<ShopItemView>().Select(v => v.Item.itemId));
			ShopItemView pack = Tile(shop, "candy_x60");
			Assert.Equal("Bag of candies", Text(pack, "itemNameLabel"));
			Assert.Equal("$2.99", Text(pack, "itemPriceLabel"));
			Assert.Equal("0", Text(Tile(shop, "full_version"), "itemBalanceLabel"));
			Assert.True(Shown(pack, "recommendedUI"));
			Assert.False(Shown(Tile(shop, "no_ads"), "recommendedUI"));

			UICamera.Click(pack.gameObject);
			RunUntil(() => Played().Contains("failBuy"));
			Assert.False(spinner.activeSelf);
			Assert.Equal(0, StoreService.GetBalance("candy"));

			SoomlaStore.PayNextMarketPurchase();
			UICamera.Click(pack.gameObject);
			RunUntil(() => Played().Contains("successBuy"));
			Assert.Equal(60, StoreService.GetBalance("candy"));
			Run(0.9f);
			Assert.Equal("Shop", Application.loadedLevelName);
			Run(1f);
			Assert.Equal("Main", Application.loadedLevelName);

			// The owner of the ad-free good: its tile shows it owned, and a tap on it skips the connection check (the sound comes at once).
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("no_ads");
			GoToShop();
			ShopItemView noAds = Tile(ShopScene(out spinner), "no_ads");
			Assert.True(Shown(noAds, "alreadyBuyedUI"));
			UICamera.Click(noAds.gameObject);
			Assert.Equal("adsAlreadyBought", Played().Last());
		}

		[Fact]
		public void GoodDialog_BuyButtonBuysTheFullVersion_ClosesAndTheHUDShowsUnlimitedCandies()
		{
			StartApp();
			Online();
			StoreService.GiveItem("candy", 2);
			GameObject hud = new GameObject("CandyHUD");
			Animator animator = hud.AddComponent<Animator>();
			hud.AddComponent<HUDEffectsBehaviour>();
			ShopItemHUD balance = hud.AddComponent<ShopItemHUD>();
			Set(balance, "good", Good("candy"));
			Set(balance, "label", hud.AddComponent<UILabel>());
			GameObject fewCandies = new GameObject("FewCandies");
			GoodQuantityBehaviour few = fewCandies.AddComponent<GoodQuantityBehaviour>();
			Set(few, "good", Good("candy"));
			Set(few, "balance", 3);
			Set(few, "inverse", true);
			GameObject storeButton = new GameObject("StoreButton");
			Set(storeButton.AddComponent<StoreDisabler>(), "items", new[] { (ShopItem)Good("full_version") });

			GameObject message = new GameObject("MessageDialog");
			GameObject text = Child(message, "Content");
			message.AddComponent<DialogController>().content = text;
			Set(text.AddComponent<MessageDialogView>(), "textLabel", Label(text, "Text"));
			Resources.Register("Dialogs/Message", message);
			GameObject dialog = new GameObject("GoodDialog");
			GameObject content = Child(dialog, "Content");
			dialog.AddComponent<DialogController>().content = content;
			content.AddComponent<BoxCollider>();
			Set(content.AddComponent<ShopItemView>(), "itemNameLabel", Label(content, "Name"));
			GameObject buy = Child(content, "Buy");
			buy.AddComponent<BoxCollider>();
			buy.AddComponent<BuyGoodButton>();
			GameObject info = Child(content, "Info");
			Set(info.AddComponent<ShowGoodDialogButton>(), "dialog", DialogAsset("Dialogs/Message"));
			Resources.Register("Dialogs/GoodDialog", dialog);
			new GameObject("Prices").AddComponent<ShopItemInfo>().CurrencyInfo = Resources.Load<ShopCurrencyInfo>("Shop/ShopCurrencyInfo");
			new GameObject("Popups").AddComponent<PopupController>().DialogInfos = new DialogInfo[4];
			Run(0.1f);
			Assert.Equal("x2", balance.GetComponent<UILabel>().text);
			Assert.True(fewCandies.activeSelf);

			balance.StartCoroutine(Dialog.ShowDialog(DialogAsset("Dialogs/GoodDialog"), new GoodDialogContext(Good("full_version"))));
			Run(0.1f);
			ShopItemView shown = Dialogs().Single().GetComponentInChildren<ShopItemView>();
			Assert.Equal("Full version", Text(shown, "Name"));
			UICamera.Click(shown.transform.Find("Info").gameObject);
			Run(0.1f);
			Assert.Equal("Unlimited candies", UnityEngine.Object.FindObjectsOfType<MessageDialogView>().Single().transform.Find("Text").GetComponent<UILabel>().text);

			SoomlaStore.PayNextMarketPurchase();
			UICamera.Click(shown.transform.Find("Buy").gameObject);
			RunUntil(() => StoreService.HasItem("full_version"));
			Run(0.1f);
			Assert.Single(Dialogs());
			Assert.Equal("999*", balance.GetComponent<UILabel>().text);
			Assert.Contains("Changed", animator.Triggers);
			Assert.False(fewCandies.activeSelf);
			Assert.False(storeButton.activeSelf);
		}

		[Fact]
		public void RestorePurchases_OnlyAfterTheConfirmDialogsOk_OwnsThePaidGoodAgain()
		{
			StartApp();
			SoomlaStore.PayNextMarketPurchase();
			GameShop.BuyItem("no_ads");
			EngineLoop.Reset();
			StartApp();
			GameObject confirm = new GameObject("Confirm");
			Set(Child(confirm, "Ok").AddComponent<DialogButton>(), "modalResult", ModalResultEnum.Ok);
			Set(Child(confirm, "Cancel").AddComponent<DialogButton>(), "modalResult", ModalResultEnum.Cancel);
			Resources.Register("Dialogs/Confirm", confirm);
			var button = new GameObject("Restore").AddComponent<RestorePurchasesButton>();
			Set(button, "dialog", DialogAsset("Dialogs/Confirm"));

			foreach (string answer in new[] { "Cancel", "Ok" })
			{
				Assert.False(StoreService.HasItem("no_ads"));
				UICamera.Click(button.gameObject);
				Run(0.1f);
				UICamera.Click(Dialogs().Single().transform.Find(answer).gameObject);
				Run(0.1f);
				Assert.Empty(Dialogs());
			}
			Assert.True(StoreService.HasItem("no_ads"));
		}

		[Fact]
		public void FirstRunBonus_TheCandiesArriveOneByOne_AndTheDialogShowsOnce()
		{
			StartApp();
			GameObject start = new GameObject("FirstRun");
			start.SetActive(false);
			start.AddComponent<GiveFirstRunBonusBehaviour>();
			BonusMaximumReachedChecker checker = start.AddComponent<BonusMaximumReachedChecker>();
			Set(checker, "bonus", AppSettings.current.firstRunBonus);
			Set(checker, "dialog", DialogAsset("Dialogs/FirstRunBonus"));
			start.SetActive(true);

			Run(0.3f);
			Assert.Equal(1, StoreService.GetBalance("candy"));
			Run(0.5f);
			Assert.Equal(2, StoreService.GetBalance("candy"));
			Run(5f);
			Assert.Equal(10, StoreService.GetBalance("candy"));
			Dialogs().Single().Close(ModalResultEnum.Ok);
			Run(1f);
			Assert.Empty(Dialogs());
			Assert.True(App.BonusStateManager.GetState("firstRunBonus").initiated);
		}

		/// <summary>The saved due time of the come-back bonus lies behind us, as after its period.</summary>
		static void BonusPeriodPassed()
		{
			DateTime t = DateTime.Now.AddMinutes(-1);
			PlayerPrefs.SetInt("notif", 1);
			PlayerPrefs.SetInt("notify", t.Year);
			PlayerPrefs.SetInt("notifmo", t.Month);
			PlayerPrefs.SetInt("notifd", t.Day);
			PlayerPrefs.SetInt("notifh", t.Hour);
			PlayerPrefs.SetInt("notifmi", t.Minute);
			PlayerPrefs.SetInt("notifs", t.Second);
		}

		[Fact]
		public void CandyBonus_GoingAwayWithFewSchedulesTheReminders_NoneAtNight_ComingBackAfterThePeriodFillsUpToTheMaximumAndCancelsThem()
		{
			AndroidLocalNotificationCenter.Pending.Clear();
			// The daily reminders five hours apart: whatever the hour now, some fall in the night.
			var delays = Resources.Load<LocalDailyNotificationsInfo>("Notifications/DailyNotificationsDelay");
			for (int i = 0; i < 5; i++) { delays.NotificationsDelay[i].Days = 0; delays.NotificationsDelay[i].Hours = 1 + 5 * i; }
			StartApp();
			StoreService.GiveItem("candy", 2);

			EngineLoop.SetFocus(false);
			var pending = AndroidLocalNotificationCenter.Pending.Values.OrderBy(n => n.id).ToList();
			Assert.Equal(6, pending.Count);
			Assert.InRange(pending[0].delaySeconds, 4 * 3600 - 2, 4 * 3600);
			var times = pending.Skip(1).Select(n => DateTime.Now.AddSeconds(n.delaySeconds).TimeOfDay).ToList();
			Assert.All(times, t => Assert.InRange(t, new TimeSpan(7, 59, 0), new TimeSpan(22, 0, 5)));
			Assert.Contains(times, t => t < new TimeSpan(8, 0, 1));

			EngineLoop.SetFocus(true);
			Run(2.1f);
			Assert.Empty(AndroidLocalNotificationCenter.Pending);
			Assert.Equal(2, StoreService.GetBalance("candy"));

			EngineLoop.SetFocus(false);
			Assert.Equal(6, AndroidLocalNotificationCenter.Pending.Count);
			BonusPeriodPassed();
			EngineLoop.SetFocus(true);
			Assert.Empty(AndroidLocalNotificationCenter.Pending);
			Run(2.1f);
			Assert.Equal(10, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void CandyBonus_QuittingAfterGoingAway_SchedulesNothingTwice()
		{
			AndroidLocalNotificationCenter.Pending.Clear();
			StartApp();
			StoreService.GiveItem("candy", 2);
			EngineLoop.SetFocus(false);
			Application.Quit();
			Assert.Equal(6, AndroidLocalNotificationCenter.Pending.Count);
		}

		[Fact]
		public void CandyBonus_TheDayLongBlockOpensAfterItsHoursInTotal()
		{
			PlayerPrefs.SetInt("candysGate", 24);
			TimerManager.Global.StartTimer("24hDelay", TimeSpan.FromHours(25));
			BonusPeriodPassed();
			StartApp();
			Run(2.1f);
			Assert.Equal(10, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void TimeBonus_UsingAClockAddsItsSeconds_WithNoneLeftTheGateLeadsToTheMiniShop()
		{
			StartApp();
			Project.Game game = ScriptableObject.CreateInstance<Project.Game>();
			game.name = "Bees";
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));
			Gameplay.Context.Time.SetLimit(30);
			StoreService.GiveItem("time", 1);
			GameObject panels = new GameObject("Panels");
			GameObject offer = Child(panels, "UseBonus");
			GameObject miniShop = Child(panels, "MiniShop");
			miniShop.transform.localPosition = new Vector3(1000, 0, 0);
			offer.AddComponent<Control>();
			UseBonusView view = offer.AddComponent<UseBonusView>();
			Set(view, "amountLabel", Label(offer, "Amount"));
			Set(view, "textLabel", Label(offer, "Text"));
			GameObject use = Child(offer, "Use");
			Set(view, "useButton", use);
			offer.SetActive(false);
			UseBonusController controller = offer.AddComponent<UseBonusController>();
			foreach (var f in new (string, object)[] { ("useItem", Good("time")), ("bonusView", view), ("timeBonus", 5f), ("timeUnits", "s"), ("enoughText", "Use"), ("notEnoughText", "Buy"), ("useBonusControl", offer), ("miniShopControl", miniShop) })
				Set(controller, f.Item1, f.Item2);
			offer.SetActive(true);
			Run(0.1f);
			Assert.Equal("1", Text(view, "Amount"));
			Assert.Equal("Use Clock (+5 s)?", Text(view, "Text"));

			UICamera.Click(use);
			Run(0.1f);
			Assert.Equal(35, Gameplay.Context.Time.TimerValue);
			Assert.Equal(0, StoreService.GetBalance("time"));
			Assert.False(offer.activeSelf);

			Control.ShowControl(offer);
			Assert.Equal("Buy Clock ?", Text(view, "Text"));
			UICamera.Click(use);
			Run(0.6f);
			Assert.Equal(-1000, panels.transform.localPosition.x, 1);
			Assert.Equal(35, Gameplay.Context.Time.TimerValue);
		}

		[Fact]
		public void AfterShopVoice_PlaysForTheFullVersionASecondAfterLeavingTheShop()
		{
			StartApp();
			Online();
			GoToShop();
			Sounds("afterAllBought");
			GameObject spinner;
			GameObject shop = ShopScene(out spinner);
			SoomlaStore.PayNextMarketPurchase();
			UICamera.Click(Tile(shop, "full_version").gameObject);
			RunUntil(() => StoreService.HasItem("full_version"));
			Assert.True(BonusChecker.Instance.FullVersion);

			Run(1.6f);
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.Empty(Played());
			Run(0.5f);
			Assert.Equal(new[] { "afterAllBought" }, Played());
		}

		[Fact]
		public void CandyDialog_WithFewCandiesShowsInsteadOfARestartAndTheHUDFlashes_WithCandiesTheRoundRunsAgain()
		{
			StartApp();
			Project.Game game = ScriptableObject.CreateInstance<Project.Game>();
			game.name = "Bees";
			game.sceneName = "Bees";
			Gameplay.Init(new GameplayContext(game, App.CurrentDifficulty));
			DialogCandy candyDialog = new GameObject("CandyDialog").AddComponent<DialogCandy>();
			candyDialog.Bonus = Good("candy");
			candyDialog.dialog = DialogAsset("Dialogs/Candy");
			GameObject hud = new GameObject("CandyHUD");
			hud.AddComponent<UILabel>();
			StoreItemFlashingController flashing = hud.AddComponent<StoreItemFlashingController>();
			Set(flashing, "storeItem", Good("candy"));
			new GameObject("HUD").AddComponent<HUDFlashingContainer>().onGameClick = flashing;
			GameObject restart = new GameObject("Restart");
			restart.AddComponent<RestartGameButton>();
			Run(0.1f);

			UICamera.Click(restart);
			Run(0.3f);
			Assert.Single(Dialogs());
			Assert.True(hud.transform.localScale.x > 1.05f);
			Assert.Equal("Start", Application.loadedLevelName);

			Dialogs().Single().Close(ModalResultEnum.Ok);
			StoreService.GiveItem("candy", 2);
			UICamera.Click(restart);
			RunUntil(() => Application.loadedLevelName == "Bees");
			Assert.Equal(1, StoreService.GetBalance("candy"));
		}

		[Fact]
		public void Push_TopsTheCandiesUpToTen_AndShowsTheBonusDialog()
		{
			StartApp();
			StoreService.GiveItem("candy", 4);
			OneSignal.ReceivePush("Candies for you", null, false);
			Run(0.1f);
			Assert.Equal(10, StoreService.GetBalance("candy"));
			Assert.Empty(Dialogs());
			Run(1f);
			Assert.Single(Dialogs());
		}

		[Fact]
		public void ShopProcessingUI_AStoreErrorShowsTheErrorPanel()
		{
			GameObject error = new GameObject("Error");
			error.SetActive(false);
			Set(new GameObject("Processing").AddComponent<ShopProcessingUI>(), "errorUI", error);
			Notification<UnexpectedEvent>.Notify(new UnexpectedEvent("Store Error: 3", UnexpectedEvent.ERROR));
			Assert.True(error.activeSelf);
		}
	}
}
