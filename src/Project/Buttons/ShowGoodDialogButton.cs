/*
 * On click, opens the configured dialog with a message context built from the description of the
 * good in the nearest parent ShopItemView.
 */
using UnityEngine;
using Project.Dialogs;
using Project.Views;
using Project.Shop;

namespace Project.Buttons
{
    public class ShowGoodDialogButton : CustomButton
    {
        [SerializeField]
        private DialogInfo dialog;

        protected override void DoOnClick ()
        {
            ShowDetailView ();
        }

        private void ShowDetailView ()
        {
            ShopItemView item = GetComponentInParent<ShopItemView> ();
            // Without a parent ShopItemView the click does nothing.
            if (item == null) {
                return;
            }
            MessageDialogContext context = new MessageDialogContext (item.Item.description);
            // The dialog coroutine runs on this component, so it stops if this button is disabled
            // or destroyed.
            StartCoroutine (Dialog.ShowDialog (dialog, context, null, null));
        }
    }
}
