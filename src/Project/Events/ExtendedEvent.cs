namespace Project.Events
{
	/// <summary>
	/// Расширеннное событие, которое может передавать дополнительные данные
	/// </summary>
	public class ExtendedEvent
	{
		EventSpecial _special;

		public ExtendedEvent(EventSpecial special)
		{
			_special = special;
			if (_special == null) {
				_special = EventSpecial.NONE;
			}
		}

		/// <summary>
		/// Устнавливает или возвращает спецсобытие
		/// </summary>
		/// <value>The special.</value>
		public EventSpecial Special{ get{ return _special; } }

	}

	/// <summary>
	/// Событие с сообщением
	/// </summary>
	public class MessageEvent : ExtendedEvent
	{
		public MessageEvent (string text, EventSpecial special) : base (special)
		{
			Text = text;
		}

		/// <summary>
		/// Устанавливает или возвращает текст события
		/// </summary>
		/// <value>The text.</value>
		public string Text{ get; private set; }
	}
}
