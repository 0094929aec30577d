// Stand-in for the Soomla Store items (virtual goods, currency, packs, purchase types, market items): balances are kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>The store's content, as the game hands it to SoomlaStore.Initialize.</summary>
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal) { }
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("You tried to buy with itemId: " + itemId + " but you don't have enough funds to buy it.") { }
	}

	public abstract class VirtualItem
	{
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			ItemId = itemId;
		}

		internal int Balance
		{
			get { return PlayerPrefs.GetInt("soomla.balance." + ItemId, 0); }
			set
			{
				// Written through at once, as the SDK's own storage does, so a balance survives a restart.
				PlayerPrefs.SetInt("soomla.balance." + ItemId, Math.Max(0, value));
				PlayerPrefs.Save();
			}
		}

		internal virtual void Give(int amount) { ChangeBalance(Balance + amount); }
		internal virtual void Take(int amount) { ChangeBalance(Balance - amount); }

		internal void ChangeBalance(int balance)
		{
			int before = Balance;
			Balance = balance;
			if (this is VirtualGood good) StoreEvents.RaiseGoodBalanceChanged(good, Balance, Balance - before);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			if (purchaseType != null) purchaseType.AssociatedItem = this;
		}

		internal virtual bool CanBuy() { return true; }

		internal void Buy(string payload)
		{
			if (!CanBuy()) return;
			PurchaseType.Buy(payload);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>Owned once: its balance is 0 or 1 and it cannot be bought again while owned.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }

		internal override bool CanBuy() { return Balance < 1; }
		internal override void Give(int amount) { if (amount > 0 && Balance < 1) ChangeBalance(1); }
		internal override void Take(int amount) { if (amount > 0 && Balance > 0) ChangeBalance(0); }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/// <summary>A pack holds no balance of its own: giving it gives its amount of its good.</summary>
	public class SingleUsePackVG : VirtualGood
	{
		public string GoodItemId;
		public int GoodAmount;

		public SingleUsePackVG(string goodItemId, int amount, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			GoodAmount = amount;
		}

		internal override void Give(int amount) { StoreInfo.GetItemByItemId(GoodItemId).Give(GoodAmount * amount); }
		internal override void Take(int amount) { StoreInfo.GetItemByItemId(GoodItemId).Take(GoodAmount * amount); }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override void Give(int amount) { StoreInfo.GetItemByItemId(CurrencyItemId).Give(CurrencyAmount * amount); }
		internal override void Take(int amount) { StoreInfo.GetItemByItemId(CurrencyItemId).Take(CurrencyAmount * amount); }
	}

	public class VirtualCategory { }

	public abstract class PurchaseType
	{
		internal PurchasableVirtualItem AssociatedItem;
		internal abstract void Buy(string payload);
	}

	/// <summary>Bought with real money through the market's billing.</summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}

		internal override void Buy(string payload)
		{
			StoreEvents.RaiseMarketPurchaseStarted(AssociatedItem);
			// The billing dialog answers unpaid unless a test has paid (SoomlaStore.PayNextMarketPurchase).
			if (SoomlaStore.paidPurchases == 0)
			{
				StoreEvents.RaiseMarketPurchaseCancelled(AssociatedItem);
				return;
			}
			SoomlaStore.paidPurchases--;
			string orderId = "order." + Guid.NewGuid().ToString("N");
			var extra = new Dictionary<string, string> { { "orderId", orderId }, { "purchaseToken", orderId } };
			if (AssociatedItem is LifetimeVG) SoomlaStore.paidLifetimeGoods.Add(AssociatedItem.ItemId);
			StoreEvents.RaiseMarketPurchase(AssociatedItem, payload, extra);
			AssociatedItem.Give(1);
		}
	}

	/// <summary>Bought with an amount of another virtual item (a currency).</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		internal override void Buy(string payload)
		{
			VirtualItem target = StoreInfo.GetItemByItemId(TargetItemId);
			if (target.Balance < Amount) throw new InsufficientFundsException(TargetItemId);
			target.Take(Amount);
			AssociatedItem.Give(1);
		}
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency = "";
		public string MarketCurrencyCode = "";

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}
}
