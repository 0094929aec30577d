/*
 * Builds a scrolling grid of shop item widgets for one shop layout. Start picks the goods array
 * from GameShopSettings by shopType; a coroutine then clears the grid, adds an optional enlarged
 * full-version widget, adds one widget per good, repositions the grid and scrolls to the first or
 * a recommended entry. Each widget's OnButtonClick leads to OnItemClick, which plays an
 * item-specific sound, sets flags on CyteBexSoundEvents and asks GameShop to buy goods not already
 * owned.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using Project.Controllers;
using Project.Dialogs;
using Project.Services;
using Project.Shop;

namespace Project.Views
{
    public class ShopView : MonoBehaviour
    {
        /// <summary>
        /// Selects which GameShopSettings array fills the grid.
        /// </summary>
        private enum ShopViewType
        {
            Full,
            Mini,
            Free,
            Candy,
        }

        [SerializeField]
        private string
            locationName;
        [SerializeField]
        private
            ShopViewType shopType;
        [SerializeField]
        private 
            GameObject fullVersionViewPrefab;
        [SerializeField]
        private
            GameObject shopItemViewPrefab;
        [SerializeField]
        private
            UIGrid grid;

        Good[] _items;


        void Start ()
        {
            // Candy falls into the else branch and gets freeItems first, then is replaced below
            // with CandyItem.
            if (shopType == ShopViewType.Full) {
                _items = GameShopSettings.current.shopItems;
            } else if (shopType == ShopViewType.Mini) {
                _items = GameShopSettings.current.miniShopItems;
            } else {
                _items = GameShopSettings.current.freeItems;
            }

            if (shopType == ShopViewType.Candy) {
                _items = GameShopSettings.current.CandyItem;
            }

            CreateWidgets ();
        }

        void HandleStoreInitialized ()
        {
            CreateWidgets ();
        }

        void CreateWidgets ()
        {
            // A missing item list, grid or prefab leaves the grid untouched.
            if (_items == null) {
                return;
            }
            if (grid == null) {
                return;
            }
            if (shopItemViewPrefab == null) {
                return;
            }
            StartCoroutine (internalCreateWidgets ());
        }

        static Dictionary<string, int> nu;

        IEnumerator internalCreateWidgets ()
        {
            // Old widgets are removed, then the coroutine waits one frame before adding new ones.
            DestroyWidgets ();
            yield return null;

            GameObject fullVersionItem = null;
            bool hasDiscount = false;
            if (fullVersionViewPrefab != null) {
                fullVersionItem = NGUITools.AddChild (grid.gameObject, fullVersionViewPrefab);
                NGUITools.BringForward (fullVersionItem);
                ShopItemView siw = fullVersionItem.GetComponent<ShopItemView> ();
                if (siw != null) {
                    hasDiscount = siw.isDiscount;
                    siw.OnButtonClick += OnItemClick;
                    siw.UpdateView ();
                }
            }

            foreach (Good good in _items) {
                // A non-lifetime pack is skipped when the good it contains is already unlimited
                // for the player.
                if (!good.lifetime && good.packOf != null && StoreService.IsUnlimited (good.packOf.itemId)) {
                    continue;
                }
                GameObject go = NGUITools.AddChild (grid.gameObject, shopItemViewPrefab);
                NGUITools.BringForward (go);
                ShopItemView siw = go.GetComponent<ShopItemView> ();
                if (siw != null) {
                    // Each widget overwrites hasDiscount, so after the loop it holds the value of
                    // the last widget created.
                    hasDiscount = siw.isDiscount;
                    siw.Item = good;
                    siw.OnButtonClick += OnItemClick;
                    siw.UpdateView ();
                }
            }
            // Grid positions are computed before the full-version widget is scaled and moved.
            grid.Reposition ();
            
            if (fullVersionItem != null) {
                // The full-version widget is doubled in size and shifted left by a fixed 0.5859375
                // world units.
                fullVersionItem.transform.localScale = new Vector3 (2, 2, 2);
                fullVersionItem.transform.position = new Vector3(fullVersionItem.transform.position.x - 0.5859375f, fullVersionItem.transform.position.y,fullVersionItem.transform.position.z);
                FocusOnFirst ();
            } else {
                // Without a full-version widget, one more frame passes before centering on a
                // recommended item.
                yield return null;
                FocusOnRecommended ();
            }

            if (hasDiscount) {
                SoundManager.Instance.PlaySound ("enterWithDiscount");
            }
            yield return null;
        }

        public void FocusOnFirst()
        {
            if (grid == null) {
                return;

            }
            Transform item = null;
            // Takes the first child in hierarchy order; the full-version widget is added to the
            // grid before any other.
            item = grid.transform.GetChild(0);
            if (item != null) {
                UICenterOnChild centerScrollOnButton = GetComponentInChildren<UICenterOnChild> ();
                if (centerScrollOnButton != null) {
                    centerScrollOnButton.CenterOn (item);
                }
            }
        }

        public void FocusOnRecommended()
        {
            if (grid == null) {
                return;

            }
            Transform item = null;
            // If several items are recommended the last one in hierarchy order wins, because the
            // loop keeps overwriting item.
            foreach (Transform child in grid.transform) {
                ShopItemView siv = child.gameObject.GetComponent<ShopItemView>();
                if (siv != null && siv.Item is ShopItem && ((ShopItem)(siv.Item)).recommended) {
                    item = child;
                }
            }
            if (item != null) {
                // Centering needs a UICenterOnChild under this view; without one nothing scrolls.
                UICenterOnChild centerScrollOnButton = GetComponentInChildren<UICenterOnChild> ();
                if (centerScrollOnButton != null) {
                    centerScrollOnButton.CenterOn (item);
                }
            }
        }

        private void DestroyWidgets ()
        {
            if (grid == null) {
                return;
            }
        
            // Children are listed and detached first so the grid no longer holds them while they
            // are destroyed.
            List<Transform> to_destroy = grid.GetChildList ();
            grid.transform.DetachChildren ();
            foreach (Transform t in to_destroy) {
                DestroyImmediate (t.gameObject);
            }
        }

        private void OnItemClick (GameObject obj)
        {
            Debug.LogWarning ("ITEM CLICK");
            Good item = ShopItemView.GetShopItem (obj);
            if (item != null) {
                // has is true only for an owned lifetime good; it picks the no_ads sound and skips
                // the purchase below.
                bool has = item.lifetime && StoreService.HasItem (item.itemId);

                // Sounds play before the purchase attempt and also for goods already owned; any id
                // other than the three named falls to default, which also sets CandyBought.
                switch (item.itemId) {
                    case "full_version" :
                        SoundManager.Instance.PlaySound ("buyFullVersion");
                        CyteBexSoundEvents.Instance.FullVersionBought = true;
                        break;
                    case "no_ads" :
                        SoundManager.Instance.PlaySound (has ? "adsAlreadyBought" : "buyAds");
                        break;
                    case "candy_x60":
                        // In the scene named Shop the shop sound plays; other scenes use the tap
                        // sound.
                        SoundManager.Instance.PlaySound (Application.loadedLevelName == "Shop" ? "buyLollipop" : "on60Tap");
                        break;
                    default :
                        SoundManager.Instance.PlaySound (Application.loadedLevelName == "Shop" ? "buyLollipop" : "on30and120Tap");
                        CyteBexSoundEvents.Instance.CandyBought = true;
                        break;
                }

                if (!has) {
                    // An empty locationName keeps whatever location was set earlier.
                    if (!string.IsNullOrEmpty (locationName)) {
                        GameShop.currentLocation = locationName;
                    }
                    GameShop.BuyItem (item.itemId);
                }
            }
        }
    }
}
