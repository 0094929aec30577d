// Stand-in for the Soomla Store SDK (SoomlaStore, StoreInventory, StoreInfo, StoreEvents): no market here, real money purchases answer unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		internal static int paidPurchases;
		/// <summary>The lifetime goods the player's market account paid for: a new install does not forget them.</summary>
		internal static readonly HashSet<string> paidLifetimeGoods = new HashSet<string>();

		/// <summary>Reads the store's content; every call reads it anew and raises OnSoomlaStoreInitialized.</summary>
		public static bool Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			StoreEvents.RaiseSoomlaStoreInitialized();
			return true;
		}

		/// <summary>Restores the transactions: every lifetime good the account paid for is owned again.</summary>
		public static void RefreshInventory()
		{
			StoreEvents.RaiseRestoreTransactionsStarted();
			foreach (VirtualItem item in StoreInfo.Items.Where(i => paidLifetimeGoods.Contains(i.ItemId)).ToList())
			{
				item.Give(1);
			}
			StoreEvents.RaiseRestoreTransactionsFinished(true);
		}

		/// <summary>The market answers the price of every item sold for real money (in USD).</summary>
		public static void RefreshMarketItemsDetails()
		{
			StoreEvents.RaiseMarketItemsRefreshStarted();
			var items = new List<MarketItem>();
			foreach (PurchasableVirtualItem item in StoreInfo.Items.OfType<PurchasableVirtualItem>())
			{
				if (item.PurchaseType is PurchaseWithMarket market)
				{
					market.MarketItem.MarketCurrencyCode = "USD";
					market.MarketItem.MarketPriceAndCurrency = "$" + market.MarketItem.Price.ToString("0.00", CultureInfo.InvariantCulture);
					items.Add(market.MarketItem);
				}
			}
			StoreEvents.RaiseMarketItemsRefreshFinished(items);
		}

		/// <summary>
		/// For tests only: the player pays in the market's dialog for the next purchase with real money.
		/// Without this call every such purchase answers unpaid (cancelled).
		/// </summary>
		public static void PayNextMarketPurchase()
		{
			paidPurchases++;
		}

		/// <summary>A new run of the app: the SDK holds no items, listeners or unanswered purchase; the account keeps what it paid for.</summary>
		internal static void ResetSdk()
		{
			paidPurchases = 0;
			StoreInfo.items.Clear();
			StoreEvents.ResetEvents();
		}

		/// <summary>A new market account, which paid for nothing (EngineLoop.ResetWorld).</summary>
		internal static void ResetAccount()
		{
			paidLifetimeGoods.Clear();
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			BuyItem(itemId, "");
		}

		public static void BuyItem(string itemId, string payload)
		{
			var item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (item == null) throw new VirtualItemNotFoundException("ItemId", itemId);
			item.Buy(payload);
		}

		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Take(amount);
		}

		public static int GetItemBalance(string itemId)
		{
			return StoreInfo.GetItemByItemId(itemId).Balance;
		}
	}

	public static class StoreInfo
	{
		internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		internal static IEnumerable<VirtualItem> Items { get { return items.Values; } }

		internal static void SetStoreAssets(IStoreAssets assets)
		{
			items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies().Cast<VirtualItem>().Concat(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
			{
				items[item.ItemId] = item;
			}
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !items.TryGetValue(itemId, out item)) throw new VirtualItemNotFoundException("ItemId", itemId);
			return item;
		}
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<int> OnUnexpectedStoreError;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action OnMarketItemsRefreshStarted;
		public static event Action<string> OnMarketItemsRefreshFailed;
		public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;

		internal static void ResetEvents()
		{
			OnSoomlaStoreInitialized = null; OnUnexpectedStoreError = null; OnGoodBalanceChanged = null; OnMarketItemsRefreshStarted = null;
			OnMarketItemsRefreshFailed = null; OnMarketItemsRefreshFinished = null; OnRestoreTransactionsStarted = null;
			OnRestoreTransactionsFinished = null; OnMarketPurchaseStarted = null; OnMarketPurchase = null; OnMarketPurchaseCancelled = null;
		}

		internal static void RaiseSoomlaStoreInitialized() { foreach (var h in Listeners.Live(OnSoomlaStoreInitialized)) h(); }
		internal static void RaiseGoodBalanceChanged(VirtualGood good, int balance, int added) { foreach (var h in Listeners.Live(OnGoodBalanceChanged)) h(good, balance, added); }
		internal static void RaiseMarketItemsRefreshStarted() { foreach (var h in Listeners.Live(OnMarketItemsRefreshStarted)) h(); }
		internal static void RaiseMarketItemsRefreshFinished(List<MarketItem> items) { foreach (var h in Listeners.Live(OnMarketItemsRefreshFinished)) h(items); }
		internal static void RaiseRestoreTransactionsStarted() { foreach (var h in Listeners.Live(OnRestoreTransactionsStarted)) h(); }
		internal static void RaiseRestoreTransactionsFinished(bool success) { foreach (var h in Listeners.Live(OnRestoreTransactionsFinished)) h(success); }
		internal static void RaiseMarketPurchaseStarted(PurchasableVirtualItem item) { foreach (var h in Listeners.Live(OnMarketPurchaseStarted)) h(item); }
		internal static void RaiseMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra) { foreach (var h in Listeners.Live(OnMarketPurchase)) h(item, payload, extra); }
		internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem item) { foreach (var h in Listeners.Live(OnMarketPurchaseCancelled)) h(item); }
	}
}

namespace Soomla
{
	/// <summary>
	/// The handlers of an SDK event. A handler whose component was destroyed without its OnDisable
	/// (an engine reset between tests) is left out, as it would have unsubscribed there.
	/// </summary>
	internal static class Listeners
	{
		internal static IEnumerable<T> Live<T>(T handlers) where T : Delegate
		{
			if (handlers == null) return Enumerable.Empty<T>();
			return handlers.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object o && !o)).Cast<T>().ToArray();
		}
	}
}
