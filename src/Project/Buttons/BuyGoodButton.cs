/*
 * A button that buys the good shown by its own or a parent ShopItemView, after a connection check,
 * and closes the enclosing dialog once that good's balance changes. Start finds the view and
 * enables the collider only when the view holds a good. A click goes through PopupController's
 * connection check to BuyItem, which records the button location and then asks GameShop to buy.
 * The button listens for GoodEvent from OnEnable until OnDestroy.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using Project.Events;
using Project.Shop;
using Project.Dialogs;
using Project.Services;
using Project.Views;

namespace Project.Buttons
{
    public class BuyGoodButton : CustomButton, IEventListener<GoodEvent>
    {
        [SerializeField]
        string
            buttonLocation = string.Empty;
        ShopItemView _itemView;

        void IEventListener<GoodEvent>.HandleEvent (GoodEvent e)
        {
            // Only a balance change for this button's own item closes the dialog; events for other
            // item ids are ignored.
            if (object.ReferenceEquals (e.Special, GoodEvent.BALANCE_CHANGED) && _itemView != null && e.ItemId.Equals (_itemView.Item.itemId)) {
                HideView ();
            }
        }

        void Start ()
        {
            _itemView = GetComponentInParent<ShopItemView> ();
            if (_itemView == null) {
                _itemView = GetComponent<ShopItemView> ();
            }
            // With no view or no item the collider is off, so clicks on it cannot start a purchase
            // against a missing item.
            collider.enabled = _itemView != null && _itemView.Item != null;
        }

        protected override void DoOnClick ()
        {
            PopupController.Instance.CheckConnection (PopupController.ConnectionDialogType.WatchVideo, BuyItem);
        }

        void BuyItem()
        {
            Good good = _itemView.Item;
            // An owned lifetime good is not bought again; a good that is not lifetime is always
            // passed on to the shop.
            bool has = good.lifetime && StoreService.HasItem (good.itemId);
            if (!has) {
                // The location is set right before the purchase so GameShop sees which button
                // started it.
                GameShop.currentLocation = this.buttonLocation;
                GameShop.BuyItem (good.itemId);
            }
        }


        void OnEnable ()
        {
            // Listening starts on enable but stops only on destroy, so a disabled button still
            // reacts to balance changes.
            Notification<GoodEvent>.AddListener (this);
        }

        void OnDestroy ()
        {
            Notification<GoodEvent>.RemoveListener (this);
        }

        private void HideView()
        {
            DialogController controller = GetComponentInParent<DialogController> ();
            if (controller != null) {
                controller.Close (ModalResultEnum.Ok);
            }
        }
    }
}
