/*
 * Turns any received push notification into a candy top-up. The static callback only raises a
 * flag; a listener component sees it in Update and runs a coroutine. That coroutine raises the
 * balance to at least 10, then after 0.7 seconds announces the change and a bonus and shows a
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using Project.Controllers;

namespace Project.Services
{
	public class OnesignalServiceListener : MonoBehaviour
	{
		//candies addition vars
		[SerializeField]
		Good good;

		[SerializeField]
		Dialogs.DialogInfo dialog;

		/// <summary>
		/// Static because the notification callback is static. Update clears it, so only the first
		/// listener component to see it reacts.
		/// </summary>
		static bool addCandiesRequest = false;
		bool candiesAdded = false;

		float delayTime = 0;
		int whileIncrementer = 0;

		public static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive)
		{
			addCandiesRequest = true;
		}

		void Update ()
		{
			if (addCandiesRequest)
			{
				addCandiesRequest = false;
				delayTime = 0.7f;
				candiesAdded = false;
				whileIncrementer = 0;
				StartCoroutine (AddCandies ());
			}
		}

		System.Collections.IEnumerator AddCandies ()
		{
			
			while (true)
			{
				if (!candiesAdded)
				{
					
					// The first three passes continue without yielding, so the top-up happens in
					// the coroutine's first frame.
					if (++whileIncrementer < 4)
					{
						continue;
					}
					int candiesBalance = StoreService.GetBalance (good.itemId);
					// For example, a balance of 3 is given 7 more; a balance of 10 or more is left
					// alone.
					if (candiesBalance < 10)
					{
						StoreService.GiveItem (good.itemId, 10 - candiesBalance);
					}
					candiesAdded = true;
				}
				delayTime -= Time.deltaTime;
				if (delayTime < 0)
				{
					Events.Notification<Events.GoodEvent>.Notify (new Events.GoodEvent (good.itemId, Events.GoodEvent.BALANCE_CHANGED, 10));
					Events.Notification<Bonuses.Events.BonusEvent>.Notify (new Bonuses.Events.BonusEvent (Project.AppSettings.current.firstRunBonus, Bonuses.Events.BonusEvent.TAKEN, true));
					StartCoroutine (Dialogs.Dialog.ShowDialog (dialog));
					break;
				}
				yield return null;
			}

			yield return null;

		}
	}
}
