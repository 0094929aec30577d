/*
 * Displays one Good in a shop widget: name, description, price, balance, picture and pack data,
 * plus recommended and already-bought markers. Start binds the first collider found to a click
 * handler and draws once; while enabled, the view redraws when a GoodEvent reports a balance
 * change for its item or that item's unlimitGood. A click passes PopupController's connection
 * check and then raises OnButtonClick with this GameObject, which ShopView uses to start a
 * purchase. Static helpers find a view or its item on a GameObject.
 */
using System;
using UnityEngine;
using Project.Services;
using Project.Controllers;
using Project.Events;
using Project.Shop;

namespace Project.Views
{
    public class ShopItemView : MonoBehaviour, IEventListener<GoodEvent>
    {
        [SerializeField]
        private Good
            item;

        [SerializeField]
        private Good
            discountItem;

        [SerializeField]
        private
            GameObject itemNameLabel;
        [SerializeField]
        private GameObject
            descriptionLabel;
        [SerializeField]
        private
            GameObject itemBalanceLabel;
        [SerializeField]
        private
            GameObject itemAmountLabel;
        [SerializeField]
        private
            GameObject itemPriceLabel;
        [SerializeField]
        private GameObject
            itemPicture;
        [SerializeField]
        private
            GameObject packOfPicture;
        [SerializeField]
        private GameObject
            recommendedUI;
        [SerializeField]
        private GameObject
            alreadyBuyedUI;

        public event Action<GameObject> OnButtonClick;

        void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
        {
            if (item != null && object.ReferenceEquals (e.Special, GoodEvent.BALANCE_CHANGED)) {
                // Events for the item itself or for its unlimitGood both trigger a redraw; any
                // other id is ignored.
                if (item.itemId == e.ItemId || (item.unlimitGood != null && item.unlimitGood.itemId == e.ItemId)) {
                    UpdateView ();
                }
            }
        }

        /// <summary>
        /// True when a discount item is set in the inspector; in this class the discount good only
        /// feeds this flag.
        /// </summary>
        public bool isDiscount {

            get {
                return discountItem != null;
            }
        } 

        /// <summary>
        /// Looks only on obj itself, not its children; returns null when obj or the view is
        /// missing.
        /// </summary>
        public static Good GetShopItem (GameObject obj)
        {
            if (obj == null) {
                return null;
            }
            ShopItemView shopItem = obj.GetComponent<ShopItemView> ();
            if (shopItem != null) {
                return shopItem.Item;
            }
            return null;
        }

        public Good Item {
            get {
                return item;
            }
            set {
                item = value;
            }
        }

        void Start ()
        {
            // Only the first collider in this object or its children becomes the click target;
            // without one the view only displays.
            Collider collider = GetComponentInChildren<Collider> ();
            if (collider != null) {
                UIHelper.AttachOnClick (collider.gameObject, HandleOnClick);
            }
            UpdateView ();

        }

        void OnEnable ()
        {
            Notification<GoodEvent>.AddListener (this);
        }

        void OnDisable ()
        {
            Notification<GoodEvent>.RemoveListener (this);
        }

        void HandleOnClick (GameObject obj)
        {
            // OnButtonClick is raised only once the connection check calls back into Click.
            PopupController.Instance.CheckConnection (PopupController.ConnectionDialogType.Shop, Click);
        }

        void Click() {
            if (OnButtonClick != null) {
                OnButtonClick (gameObject);
            }
        }

        public void UpdateView ()
        {
            // With no item, labels get placeholder texts and the picture, pack and status graphics
            // are hidden.
            if (item == null) {
                UIHelper.SetText (itemNameLabel, "N/A");
                UIHelper.SetText (descriptionLabel, string.Empty);
                UIHelper.SetText (itemPriceLabel, "N/A");
                UIHelper.SetText (itemBalanceLabel, "0");
                UIHelper.Activate (itemPicture, false);
                UIHelper.Activate (itemAmountLabel, false);
                UIHelper.Activate (packOfPicture, false);
                UIHelper.Activate (recommendedUI, false);
                UIHelper.Activate (alreadyBuyedUI, false);
            } else {
                if (item != null) {

                    // Only lifetime goods can count as owned; other goods are never marked as
                    // already bought.
                    bool has = item.lifetime && StoreService.HasItem (item.itemId);


                    UIHelper.SetText (itemNameLabel, LocalizationController.GetText (item.title));
                    UIHelper.SetText (descriptionLabel, LocalizationController.GetText (item.description));

                    if (item is ShopItem) {
                        UIHelper.Activate (recommendedUI, ((ShopItem)item).recommended && !has);
                        UIHelper.Activate (itemPriceLabel, true);
                        // The price comes from a PlayerPrefs entry keyed by the asset name when
                        // one exists, otherwise from the per-language table on
                        // ShopItemInfo.Instance, which must exist by then.
                        UIHelper.SetText (itemPriceLabel, PlayerPrefs.HasKey (item.name) ? PlayerPrefs.GetString (item.name) : ShopItemInfo.Instance.CurrencyInfo.GetPrice (item.name));
                    } else {
                        UIHelper.Activate (itemPriceLabel, false);
                    }

                    UIHelper.Activate (alreadyBuyedUI, has);

                    UIHelper.SetText (itemBalanceLabel, StoreService.GetBalance (item.itemId).ToString ());
                    UIHelper.Activate (itemPicture, true);
                    UIHelper.SetTexture (itemPicture, item.GetPicture ());

                    // The amount label and pack picture show only for packs; a pack with
                    // packAmount 5 shows x5.
                    UIHelper.Activate (itemAmountLabel, item.IsPack ());
                    UIHelper.Activate (packOfPicture, item.IsPack ());

                    if (item.IsPack ()) {
                        UIHelper.SetTexture (packOfPicture, item.packOf.GetPicture ());
                        UIHelper.SetText (itemAmountLabel, "x" + (item.IsPack () ? item.packAmount.ToString () : "1"));
                    }
                }
            }
        }

        /// <summary>
        /// Searches target and its children, so a view nested below a dialog root is found.
        /// </summary>
        public static ShopItemView GetView (GameObject target)
        {
            if (target == null) {
                return null;
            }
            return target.GetComponentInChildren<ShopItemView> ();
        }
    }
}
