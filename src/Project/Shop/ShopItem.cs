/*
 * A Good subclass adding a recommended flag and a market price string.
 */
using UnityEngine;

namespace Project.Shop
{
    public class ShopItem : Good
    {
        [Header("Рекомендации")]
        public bool recommended = false;
        [Header("Цена")]
        public string marketPriceAndCurrency = "100 руб";
    }
}
