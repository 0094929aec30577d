/*
 * Shop event that carries an item id together with one of five shared EventSpecial markers.
 * Listeners compare the marker by reference, so an event kind is identified by these static
 * instances, not by the text passed to them.
 */
namespace Project.Events
{
    public class ShopEvent : ExtendedEvent
    {
        public static readonly EventSpecial ITEM_DETAILS_CHANGED = new EventSpecial ("Item details changed");
        public static readonly EventSpecial TRANSACTIONS_RESTORED = new EventSpecial ("Tansactions restored");
        public static readonly EventSpecial PURCHASE_BEGIN = new EventSpecial ("Purchase begin");
        public static readonly EventSpecial PURCHASE_COMPLETE = new EventSpecial ("Purchase complete");
        public static readonly EventSpecial PURCHASE_CANCELED = new EventSpecial ("Purchase canceled");

        /// <summary>
        /// The marker goes to the base class; the item id is stored as given, with no check.
        /// </summary>
        public ShopEvent (string itemId, EventSpecial special)
            : base (special)
        {
            this.ItemId = itemId;
        }

        public string ItemId {get; private set;}

        public override string ToString ()
        {
            // Prints only the item id, not the marker.
            return string.Format ("[ShopEvent: ItemId={0}]", ItemId);
        }
    }
}
