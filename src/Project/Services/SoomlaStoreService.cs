/*
 * Bridges the game's item and shop interfaces to the Soomla store library. At Start it loads every
 * Good asset from Resources/Goods, builds the library's currency and goods catalogue from them,
 * and initializes the store. Only when the library reports initialization does it register with
 * StoreService and GameShop and broadcast balances. Library events are forwarded as the game's own
 * notifications, with begin and end processing events bracketing purchases and restores. The item
 * id is the shared key across Good assets, the catalogue, the lookup dictionary and market items.
 */
using Soomla.Store;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Project.Analytics;

namespace Project.Services
{
    using Shop;

    public class SoomlaStoreService : MonoBehaviour, IStoreService, IGameShop
    {
        /// <summary>
        /// Currency used to price every good that is not a ShopItem. It is added to the catalogue
        /// each time the catalogue is filled.
        /// </summary>
        public static readonly VirtualCurrency DEFAULT_CURRENCY = new VirtualCurrency("Virtual Currency", "Virtual Currency", "free_currency");

        /// <summary>
        /// First live instance; a later duplicate removes itself in Awake.
        /// </summary>
        private static SoomlaStoreService _instance = null;
        /// <summary>
        /// Set only once the store reports initialization. Until then, restore events raise
        /// nothing.
        /// </summary>
        private bool _initialized = false;
        private CustomStoreAssets _customAssets = new CustomStoreAssets(1);
        /// <summary>
        /// Keyed by itemId. Dictionary.Add throws on a repeated id, so two Good assets sharing an
        /// id abort Start before the store is initialized.
        /// </summary>
        private Dictionary<string, Good> _goods = new Dictionary<string, Good>();

        /// <summary>
        /// Ids unknown to the store catalogue are ignored silently, so no purchase starts and no
        /// processing event is raised.
        /// </summary>
        void IGameShop.BuyItem(string itemId)
        {
            if (GetVirtualItem(itemId) != null)
            {
                Soomla.Store.StoreInventory.BuyItem(itemId);
            }
        }

        void IGameShop.RestorePurchases()
        {
            SoomlaStore.RefreshInventory();
        }

        void IGameShop.RefreshItems()
        {
            SoomlaStore.RefreshMarketItemsDetails();
        }
	
        /// <summary>
        /// Destroy(this) removes only the duplicate component, leaving its GameObject alive.
        /// </summary>
        void Awake()
        {
            if (_instance != null)
            {
                Destroy(this);
            }
            else
            {
                DontDestroyOnLoad(this);
                _instance = this;
            }
            _initialized = false;
        }
	
        /// <summary>
        /// The initialized handler is subscribed before Initialize is called, so the completion
        /// callback cannot be missed even if it fires during the call.
        /// </summary>
        IEnumerator Start()
        {
            yield return null;

            var items = Resources.LoadAll<Good>("Goods/");

            foreach (var item in items)
            {
                _goods.Add(item.itemId, item);
            }

            fillCustomStoreAssets(items);

            StoreEvents.OnSoomlaStoreInitialized += HandleStoreInitialized;

            Debug.Log("SoomlaService Initialization Begin");
            SoomlaStore.Initialize(_customAssets);
        }

        /// <summary>
        /// OnEnable runs before Start, so error and balance handlers are already attached when
        /// initialization begins. OnDisable detaches the same set.
        /// </summary>
        void OnEnable()
        {
            Debug.Log("SoomlaService Enabled");

            StoreEvents.OnUnexpectedStoreError += HandleStoreError;
            StoreEvents.OnGoodBalanceChanged += HandleGoodBalanceChanged;
            StoreEvents.OnMarketItemsRefreshStarted += HandleMarketItemsRefreshStarted;
            StoreEvents.OnMarketItemsRefreshFailed += HandleMarketItemsRefreshFailed;
            StoreEvents.OnMarketItemsRefreshFinished += HandleMarketItemsRefreshFinished;
            StoreEvents.OnRestoreTransactionsStarted += HandleRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += HandleRestoreTransactionsFinished;
            StoreEvents.OnMarketPurchaseStarted += HandleMarketPurchaseStarted;
            StoreEvents.OnMarketPurchase += HandleMarketPurchaseComplete;
            StoreEvents.OnMarketPurchaseCancelled += HandleMarketPurchaseCanceled;
        }

        void OnDisable()
        {
            StoreEvents.OnUnexpectedStoreError -= HandleStoreError;
            StoreEvents.OnGoodBalanceChanged -= HandleGoodBalanceChanged;
            StoreEvents.OnRestoreTransactionsStarted -= HandleRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished -= HandleRestoreTransactionsFinished;
            StoreEvents.OnMarketItemsRefreshStarted -= HandleMarketItemsRefreshStarted;
            StoreEvents.OnMarketItemsRefreshFailed -= HandleMarketItemsRefreshFailed;
            StoreEvents.OnMarketItemsRefreshFinished -= HandleMarketItemsRefreshFinished;
            StoreEvents.OnMarketPurchaseStarted -= HandleMarketPurchaseStarted;
            StoreEvents.OnMarketPurchase -= HandleMarketPurchaseComplete;
            StoreEvents.OnMarketPurchaseCancelled -= HandleMarketPurchaseCanceled;
            Debug.Log("SoomlaService Disabled");
        }

        /// <summary>
        /// StoreService ignores removal of a service it never registered, so this is harmless if
        /// initialization never completed.
        /// </summary>
        void OnDestroy()
        {
            StoreService.RemoveService(this);
            GameShop.RemoveService(this);
            if (_instance == this)
            {
                _instance = null;
            }
        }

        void fillCustomStoreAssets(Good[] items)
        {
            _customAssets.Clear();
            _customAssets.currencies.Add(DEFAULT_CURRENCY);

            foreach (var item in items)
            {
                createGood(item);
            }
        }

        /// <summary>
        /// If the id is already in the catalogue, the existing entry is returned, so a good packed
        /// by several packs is registered once. ShopItems are bought through the platform market
        /// with virtualPrice; every other good costs virtualPrice units of the default currency. A
        /// pack first registers its contents recursively; for example, a pack of 5 of item X
        /// becomes a SingleUsePackVG of X with amount 5. A pack with no contents or a non-positive
        /// amount yields null, logs a warning and is left out.
        /// </summary>
        VirtualGood createGood(Good good)
        {
            var virtualGood = _customAssets.goods.Find((VirtualGood l) => l.ItemId == good.itemId);
            if (virtualGood != null)
            {
                return virtualGood;
            }
            PurchaseType purchaseType = null;
            if (good is ShopItem)
            {
                purchaseType = new PurchaseWithMarket(good.itemId, good.virtualPrice);
            }
            else
            {
                purchaseType = new PurchaseWithVirtualItem(DEFAULT_CURRENCY.ItemId, good.virtualPrice);
            }
            if (good.IsPack() && ((good.packOf != null) && good.packAmount > 0))
            {
                createGood(good.packOf);
                virtualGood = new SingleUsePackVG(good.packOf.itemId, good.packAmount, good.title, good.description, good.itemId, purchaseType);
            }
            else if (!good.IsPack())
            {
                if (good.lifetime)
                {
                    virtualGood = new LifetimeVG(good.title, good.description, good.itemId, purchaseType);
                }
                else
                {
                    virtualGood = new SingleUseVG(good.title, good.description, good.itemId, purchaseType);
                }
            }
            if (virtualGood != null)
            {
                _customAssets.goods.Add(virtualGood);
            }
            else
            {
                Debug.LogWarning("Cannot register item " + good.itemId);
            }
            return virtualGood;
        }

        /// <summary>
        /// Returns null for a null or empty id, and also when the catalogue lookup throws (after
        /// logging the message). Callers therefore treat unknown ids as absent.
        /// </summary>
        VirtualItem GetVirtualItem(string itemId)
        {
            if (string.IsNullOrEmpty(itemId))
            {
                return null;
            }
            VirtualItem item = null;
            try
            {
                item = StoreInfo.GetItemByItemId(itemId);
            }
            catch (Exception err)
            {
                Debug.LogWarning(err.Message);
                item = null;
            }
            return item;
        }

        /// <summary>
        /// Begin and end are meant as a pair around a store operation. A purchase start raises
        /// begin; completion, cancellation or a store error raise end.
        /// </summary>
        void NotifyBeginProcess()
        {
            Events.Notification<Events.ProcessingEvent>.Notify(new Events.ProcessingEvent(Events.ProcessingEvent.PROCESSING_BEGIN));
        }

        void NotifyEndProcess()
        {
            Events.Notification<Events.ProcessingEvent>.Notify(new Events.ProcessingEvent(Events.ProcessingEvent.PROCESSING_END));
        }

        void HandleRestoreTransactionsStarted()
        {
            if (_initialized)
            {
                NotifyBeginProcess();
            }
        }

        void HandleRestoreTransactionsFinished(bool obj)
        {
            if (_initialized)
            {
                NotifyEndProcess();
            }
        }

        /// <summary>
        /// Raises begin processing and tells listeners which item's purchase has started.
        /// </summary>
        void HandleMarketPurchaseStarted(PurchasableVirtualItem obj)
        {
            NotifyBeginProcess();
            Events.Notification<Events.ShopEvent>.Notify(new Events.ShopEvent(obj.ItemId, Events.ShopEvent.PURCHASE_BEGIN));
        }

        /// <summary>
        /// A "full_version" purchase also switches on the full-version bonus flag. The success
        /// sound plays only in the two shop scenes. Analytics get one entry mapping the item id to
        /// the shop's current location.
        /// </summary>
        void HandleMarketPurchaseComplete(PurchasableVirtualItem arg1, string arg2, Dictionary<string, string> arg3)
        {
            if (arg1.ItemId == "full_version")
            {
                Bonuses.Behaviours.BonusChecker.Instance.FullVersion = true;
            }
            Debug.Log(arg1.ItemId);
            Events.Notification<Events.ShopEvent>.Notify(new Events.ShopEvent(arg1.ItemId, Events.ShopEvent.PURCHASE_COMPLETE));
            NotifyEndProcess();
			if(Application.loadedLevelName == "Shop")
			{
				SoundManager.Instance.PlaySound("successBuy", false, false, false);
			}
			if(Application.loadedLevelName == "CandyShop")
			{
				SoundManager.Instance.PlaySound("successBuy", false, false, false);
			}
            Hashtable param = new Hashtable();
            param[arg1.ItemId] = Shop.GameShop.currentLocation;
            AnalyticsService.LogEvent("buy_in_app", param);
        }

        /// <summary>
        /// Cancellation also ends processing, and the failure sound plays only in the two shop
        /// scenes.
        /// </summary>
        void HandleMarketPurchaseCanceled(PurchasableVirtualItem obj)
        {
            Events.Notification<Events.ShopEvent>.Notify(new Events.ShopEvent(obj.ItemId, Events.ShopEvent.PURCHASE_CANCELED));
            NotifyEndProcess();
			if(Application.loadedLevelName == "Shop")
			{
				SoundManager.Instance.PlaySound("failBuy", false, false, false);
			}
			if(Application.loadedLevelName == "CandyShop")
			{
				SoundManager.Instance.PlaySound("failBuy", false, false, false);
			}
        }

        /// <summary>
        /// Registration happens here rather than in Start, so StoreService and GameShop see this
        /// service only once the library is ready. Every known good then broadcasts its current
        /// balance, so listeners get starting counts.
        /// </summary>
        void HandleStoreInitialized()
        {
            Debug.Log("SoomlaService Initialization Complete");
            _initialized = true;
            StoreService.AddService(this);
            GameShop.AddService(this);
            foreach (var good in _goods.Values)
            {
                Events.Notification<Events.GoodEvent>.Notify(new Events.GoodEvent(good.itemId, Events.GoodEvent.BALANCE_CHANGED, StoreInventory.GetItemBalance(good.itemId)));
            }
        }

        /// <summary>
        /// Also ends processing, so an operation that failed with an error does not leave its begin
        /// event unmatched.
        /// </summary>
        void HandleStoreError(int error)
        {
            Debug.Log("SoomlaService Error: " + error.ToString());
            Events.Notification<Events.UnexpectedEvent>.Notify(new Events.UnexpectedEvent("Store Error: " + error.ToString(), Events.UnexpectedEvent.ERROR));
            NotifyEndProcess();
        }

        /// <summary>
        /// Forwards the new absolute balance, not the amount added.
        /// </summary>
        void HandleGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {
            Events.Notification<Events.GoodEvent>.Notify(new Events.GoodEvent(good.ItemId, Events.GoodEvent.BALANCE_CHANGED, balance));
        }

        void HandleMarketItemsRefreshStarted()
        {
        }

        void HandleMarketItemsRefreshFailed(string obj)
        {
        }

        /// <summary>
        /// Only market items whose product id matches a known Good are handled. For a ShopItem, the
        /// localized price string is stored on the item and in PlayerPrefs, keyed by the asset name
        /// rather than the item id. Each matched good raises a details-changed event, and prefs are
        /// saved once after the loop.
        /// </summary>
        void HandleMarketItemsRefreshFinished(List<MarketItem> marketItems)
        {
            foreach (var marketItem in marketItems)
            {
                Good good = null;
                if (_goods.TryGetValue(marketItem.ProductId, out good))
                {
                    if (good is ShopItem)
                    {
                        var shopItem = (ShopItem)good;
                        PlayerPrefs.SetString(good.name, marketItem.MarketPriceAndCurrency);
                        Debug.Log("SAVE PRICE AND CURRENCY  name - " + good.name + " price&curr - " + marketItem.MarketPriceAndCurrency + ", curr - " + marketItem.MarketCurrencyCode);
                        shopItem.marketPriceAndCurrency = marketItem.MarketPriceAndCurrency;
                    }
                    Events.Notification<Events.ShopEvent>.Notify(new Events.ShopEvent(good.itemId, Events.ShopEvent.ITEM_DETAILS_CHANGED));
                }
            }
            PlayerPrefs.Save();
        }

        private Good FindGood(string itemId)
        {
            Good good = null;
            if (_goods.TryGetValue(itemId, out good))
            {
                return good;
            }
            return null;
        }

        /// <summary>
        /// Follows the unlimitGood chain and returns true as soon as any good in it has a positive
        /// balance. GetBalance calls IsUnlimited, so each check also looks further down the chain:
        /// with A pointing to B and B to C, owning C makes both A and B unlimited.
        /// </summary>
        public bool IsUnlimited(string itemId)
        {
            var good = FindGood(itemId);
            if (good != null)
            {
                for (var check = good.unlimitGood; check != null; check = check.unlimitGood)
                {
                    if (GetBalance(check.itemId) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlimited items are neither taken nor given, so their stored count stays unchanged while
        /// they are unlimited.
        /// </summary>
        public void TakeItem(string itemId, int amount = 1)
        {
            if (IsUnlimited(itemId))
            {
                return;
            }
            if (GetVirtualItem(itemId) != null)
            {
                StoreInventory.TakeItem(itemId, amount);
            }
        }

        public void GiveItem(string itemId, int amount = 1)
        {
            if (IsUnlimited(itemId))
            {
                return;
            }
            if (GetVirtualItem(itemId) != null)
            {
                StoreInventory.GiveItem(itemId, amount);
            }
        }

        /// <summary>
        /// Unlimited items report a fixed 999, and ids unknown to the catalogue report 0.
        /// </summary>
        public int GetBalance(string itemId)
        {
            if (IsUnlimited(itemId))
            {
                return 999;
            }
            if (GetVirtualItem(itemId) != null)
            {
                return StoreInventory.GetItemBalance(itemId);
            }
            return 0;
        }
    }
}
