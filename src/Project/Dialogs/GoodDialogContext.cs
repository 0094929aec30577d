/*
 * A dialog context carrying one Good; when the dialog content is initialized it hands that good to
 * the first ShopItemView under the content and redraws it.
 */
using UnityEngine;
using Project.Services;
using Project.Views;
using Project.Shop;

namespace Project.Dialogs
{
    public class GoodDialogContext : DialogContext
    {
        public GoodDialogContext (Good good)
        {
            this.Good = good;
        }

        public Good Good {
            get;
            set;
        }

        public override void InitDialog (UnityEngine.GameObject content)
        {
            // Base setup runs first; content without a ShopItemView gets only the base setup.
            base.InitDialog (content);

            ShopItemView itemView = ShopItemView.GetView (content);
            if (itemView != null) {
                itemView.Item = this.Good;
                itemView.UpdateView ();
            }
        }
    }
}
