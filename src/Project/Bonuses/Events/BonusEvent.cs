/*
 * Event sent through Notification<BonusEvent> carrying the bonus and its EventSpecial.
 * GiveFirstRunBonusBehaviour sets TakenMaximum, while BonusChecker leaves it false.
 */
using UnityEngine;

using Project.Events;

namespace Project.Bonuses.Events
{
	//Данный класс описывает события что связанные с бонусом
	public class BonusEvent : ExtendedEvent
	{
		/// <summary>
		/// Single shared instance that listeners compare against e.Special to recognize a taken
		/// bonus.
		/// </summary>
		public static readonly EventSpecial TAKEN = new EventSpecial("Bonus taken");

		public BonusEvent(BonusInfo bonus, EventSpecial special, bool takenMaximum = false) 
			: base(special)
		{
			Bonus = bonus;
			TakenMaximum = takenMaximum;
		}

		public BonusInfo Bonus
		{
			get; private set;
		}
		
		public bool TakenMaximum
		{
			get; private set;
		}
	}
}
