/*
 * Supplies the Soomla store with currencies, currency packs, goods and categories kept in public
 * lists that the caller fills. The list references are readonly but their contents can change;
 * Clear empties all four so the set can be rebuilt. The version passed at construction is reported
 * unchanged.
 */
using System.Collections.Generic;
using Soomla.Store;
using Project;

namespace Project
{
    public class CustomStoreAssets : IStoreAssets
    {
        public readonly List<VirtualCurrency> currencies = new List<VirtualCurrency> ();
        public readonly List<VirtualCurrencyPack> currencyPacks = new List<VirtualCurrencyPack> ();
        public readonly List<VirtualGood> goods = new List<VirtualGood> ();
        public readonly List<VirtualCategory> categories = new List<VirtualCategory> ();
        /// <summary>
        /// Set once in the constructor; GetVersion returns it as given.
        /// </summary>
        private int _version;
        public CustomStoreAssets (int version)
        {
            _version = version;
        }

        public void Clear()
        {
            currencies.Clear ();
            currencyPacks.Clear ();
            goods.Clear ();
            categories.Clear ();
        }

        public int GetVersion ()
        {
            return _version;
        }

        /// <summary>
        /// Each getter copies the current list into a new array, so later list changes do not alter
        /// an array already returned.
        /// </summary>
        public VirtualCurrency[] GetCurrencies ()
        {
            return currencies.ToArray ();
        }

        public VirtualGood[] GetGoods ()
        {
            return goods.ToArray ();
        }

        public VirtualCurrencyPack[] GetCurrencyPacks ()
        {
            return currencyPacks.ToArray ();
        }

        public VirtualCategory[] GetCategories ()
        {
            return categories.ToArray ();
        }
    }
}
