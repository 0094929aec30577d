/*
 * ScriptableObject table of item prices per currency, looked up by item name and the currency
 * mapped from the current system language code.
 */
using UnityEngine;

using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

using SmartLocalization;

public class ShopCurrencyInfo : ScriptableObject {
    public ShopItems[] ShopItemsInfo;
    public static ShopCurrencyInfo Instance;
    /// <summary>
    /// Maps supported language codes to a currency; both en and the empty code map to USD.
    /// </summary>
    private Dictionary<string, Currency> _currencyToLanguage = new Dictionary<string, Currency>
    {
    {"ru",Currency.RUB},
    {"de",Currency.EUR},
    {"es",Currency.EUR},
    {"it",Currency.EUR},
    {"id",Currency.IDR},
    {"en",Currency.USD},
    {string.Empty,Currency.USD}
    };
     
    public enum Currency
    {
        RUB,
        EUR,
        IDR,
        USD
    }

    [System.Serializable]
    public class ShopItems
    {
        public string Name;
        public CurrencyItemInfo[] CurrencyInfos = new CurrencyItemInfo[4];
    }

    [System.Serializable]
    public class CurrencyItemInfo
    {
        public Currency Currency;
        public string Price;
    }

    public void Awake()
    {
        // Awake on a ScriptableObject runs when the asset is loaded or created, so Instance points
        // at the latest one.
        Instance = this;
    }

    /// <summary>
    /// Returns the first price whose currency matches the language, from the entries named
    /// itemName, or ? when none matches. With language de, an entry holding an EUR price returns
    /// that price.
    /// </summary>
    public string GetPrice(string itemName)
    {
        foreach (ShopItems item in ShopItemsInfo.Where(item => item.Name == itemName))
        {
            foreach (CurrencyItemInfo price in item.CurrencyInfos.Where(price => price.Currency == _currencyToLanguage[LanguageManager.Instance.GetSupportedSystemLanguageCode()]))
            {
                return price.Price;
            }
        }
        return "?";
    }
}
