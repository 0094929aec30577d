/*
 * Scene component that exposes one ShopCurrencyInfo asset through a static Instance set in Awake;
 * ShopItemView reads prices from it.
 */
using UnityEngine;
using SmartLocalization;

public class ShopItemInfo : MonoBehaviour
{
    public ShopCurrencyInfo CurrencyInfo;
    public static ShopItemInfo Instance;

    public void Awake()
    {
        Instance = this;
    }

    public ShopCurrencyInfo GetCurrencyInfo()
    {
        return CurrencyInfo;
    }
}
