/*
 * Grants AppSettings' first-run bonus only when App.IsFirstRun is true and its state is not yet
 * initiated. The coroutine waits for the store, then gives one unit per delay interval up to
 * maximumAmount. It then marks the state initiated and taken, and sends a BonusEvent with
 * TakenMaximum set. Finally the component removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Project.Bonuses;
using Project.Bonuses.Events;
using Project.Events;
using Project.Services;

namespace Project.Bonuses.Behaviours
{
	//Данный класс выдает бонус за первый запуск приложения
	public class GiveFirstRunBonusBehaviour : MonoBehaviour
	{
		[SerializeField]
		private float delay = 0.5f;

		void Awake()
		{
			if ( !App.IsFirstRun )
			{
				// Removes only this component, not its GameObject.
				Destroy(this);
			}
		}

		void Start()
		{
			if ( AppSettings.current.firstRunBonus != null )
			{
				BonusState state = App.BonusStateManager.GetState(AppSettings.current.firstRunBonus.id);
				if ( !state.initiated )
				{
					StartCoroutine(giveBonus());
				}
			}
		}

		private IEnumerator giveBonus()
		{
			// Called with a component, this keeps the whole GameObject across scene loads, so the
			// drip grant is not cut short by a scene change.
			DontDestroyOnLoad(this);
			while ( !StoreService.IsAvailable() ) 
			{
				yield return null;
			}
			
			BonusInfo bonus = AppSettings.current.firstRunBonus;
			int n = bonus.maximumAmount;
			// Example: maximumAmount 5 and delay 0.5 give five grants of 1, about 2.5 s apart in
			// total.
			while ( n > 0 )
			{
				StoreService.GiveItem( bonus.good.itemId, 1 );
				n--;
				yield return new WaitForSeconds(delay);
			}
			
			BonusState state = App.BonusStateManager.GetState(AppSettings.current.firstRunBonus.id);
			// Start checks initiated on this state, so this blocks a second grant for as long as
			// the state persists.
			state.initiated = true;
			state.Taken(bonus.maximumAmount);
			
			bonus.MaximumReached = true;

			Notification<BonusEvent>.Notify( new BonusEvent( AppSettings.current.firstRunBonus, BonusEvent.TAKEN, true ) );

			Destroy(this);
		}
	}
}
