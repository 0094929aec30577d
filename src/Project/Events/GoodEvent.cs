/*
 * An event about a store good, carrying the good's item id and an amount that defaults to 1.
 */
namespace Project.Events
{
	public class GoodEvent : ExtendedEvent
	{
		public GoodEvent(string itemId, EventSpecial special, int amount=1) : base(special)
		{
			ItemId = itemId;
			Amount = amount;
		}
		
		/// <summary>
		/// These shared instances are what listeners compare Special against; for example,
		/// GameOpenChecker rechecks unlocks on BALANCE_CHANGED.
		/// </summary>
		public static readonly EventSpecial BALANCE_CHANGED = new EventSpecial ("Good balance changed");
		public static readonly EventSpecial GIVEN = new EventSpecial ("Good given");
		public static readonly EventSpecial USED = new EventSpecial ("Good used");
		public string ItemId { get; private set;}
		public int Amount { get; private set;}

		public override string ToString ()
		{
			return string.Format ("[GoodEvent: ItemId={0}, Amount={1}]", ItemId, Amount);
		}
	}
}
