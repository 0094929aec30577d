using System.Collections.Generic;

namespace Project
{
	/// <summary>
	/// Менеджер событий.
	/// </summary>
	public static class EventManager
	{
		/// <summary>
		/// Хранит в себе все события.
		/// </summary>
		private static Dictionary<string, IEvent> _events = new Dictionary<string, IEvent>();

		/// <summary>
		/// Создает событие с данным именем
		/// и добавляет его в словарь.
		/// </summary>
		/// <returns>The event.</returns>
		public static IEvent CreateEvent(string name)
		{
			var newEvent = default(IEvent);

			if (!_events.TryGetValue(name, out newEvent))
			{
				_events.Add(name, newEvent);
			}

			return newEvent;
		}

		/// <summary>
		/// Очищает словарь событий.
		/// </summary>
		public static void ClearEvents()
		{
			_events.Clear();
		}
	}
}
