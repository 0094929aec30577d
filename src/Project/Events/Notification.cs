using UnityEngine;
using System.Collections.Generic;

namespace Project.Events
{
	/// <summary>
	/// Оповестнитель
	/// </summary>
	/// <typeparam name="TEvent">The type of the t event.</typeparam>
	public class Notification<TEvent> where TEvent : ExtendedEvent
	{
		private static List<IEventListener<TEvent>> _listeners = new List<IEventListener<TEvent>> ();

		/// <summary>
		/// Добавляет слушателя
		/// </summary>
		/// <param name="listener">The listener.</param>
		public static void AddListener (IEventListener<TEvent> listener)
		{	
			if (listener == null) {
				return;
			}

			_listeners.Add (listener);
		}
		/// <summary>
		/// Удаляет слушателя
		/// </summary>
		/// <param name="listener">The listener.</param>
		public static void RemoveListener (IEventListener<TEvent> listener)
		{	
			if (listener == null) {
				return;
			}

			_listeners.Remove (listener);
		}

		/// <summary>
		/// Уведомляет всех слушателей
		/// </summary>
		/// <param name="e">Extended Event</param>
		public static void Notify(TEvent e)
		{
			foreach (var listener in _listeners) {
				listener.HandleEvent(e);
			}
		}

		public static void NotifyParent(GameObject sender, TEvent e)
		{
            Debug.Log(e.Special.ToString());
			var components = sender.GetComponentsInParent(typeof(IEventListener<TEvent>));
			foreach (var component in components) {
				var eventListener = component as IEventListener<TEvent>;
				if (eventListener != null) {
					eventListener.HandleEvent(e);
				}
			}
		}
	}
}
