/*
 * Shows or hides its own GameObject depending on whether the store balance of good is above
 * balance, with inverse flipping the result. The check runs on Start and on every GoodEvent.
 * Listening is tied to Awake/OnDestroy rather than enable/disable, so a hidden object still hears
 * events and can reactivate itself.
 */
using UnityEngine;
using Project.Services;
using Project.Events;

namespace Project.Behaviours
{
	//Данный класс скрывает или показывает элемент у которого он установлен,
	//в зависимости от количества монет на балансе
	public class GoodQuantityBehaviour : MonoBehaviour, IEventListener<GoodEvent>
	{
		[SerializeField]
		[Tooltip("Товар")]
		private Good good;

		[SerializeField]
		[Tooltip("Баланс больше которого элемент будет показан/скрыт")]
		private int balance;

		[SerializeField]
		[Tooltip("Если включено, то будет отображаться. Если выключено, то будет скрываться")]
		private bool inverse;

		void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
		{
			check();
		}

		void Awake()
		{
			Notification<GoodEvent>.AddListener(this);
		}

		void OnDestroy()
		{
			Notification<GoodEvent>.RemoveListener(this);
		}

		void Start()
		{
			check();
		}

		private void check()
		{
			if ( good == null )
				return;

			// Example: threshold 5 and balance 5 gives false, so the object is hidden, or shown
			// when inverse is set.
			bool result = StoreService.GetBalance(good.itemId) > balance;
			
			if ( inverse ) result = !result;
			
			gameObject.SetActive(result);
		}
	}
}
