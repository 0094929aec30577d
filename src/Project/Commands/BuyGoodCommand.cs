/*
 * A command that starts a purchase of one item id and listens for shop events only while that
 * purchase is pending.
 */
using Project.Events;
using Project.Shop;

namespace Project.Commands
{
    public class BuyGoodCommand : IEventListener<ShopEvent>, ICommand
    {
        string _itemId;

        public BuyGoodCommand (string itemId)
        {
            _itemId = itemId;
        }

        void ICommand.Execute ()
        {
            // The listener is added before BuyItem so a result event raised during the call is
            // still received.
            Notification<ShopEvent>.AddListener (this);
            GameShop.BuyItem (_itemId);
        }



        void IEventListener<ShopEvent>.HandleEvent (ShopEvent e)
        {
            // Any completion or cancel ends listening, even one for a different item, because the
            // event's ItemId is not checked.
            if (object.ReferenceEquals (e.Special, ShopEvent.PURCHASE_COMPLETE) ||
                object.ReferenceEquals (e.Special, ShopEvent.PURCHASE_CANCELED)) {
                Notification<ShopEvent>.RemoveListener (this);
            }
        }
    }
}
