using UnityEngine;

namespace Project.Events
{
	/// <summary>
	/// Событие, которое отвечает за время обработки во время игры
	/// </summary>
	public class ProcessingEvent : ExtendedEvent
	{
		/// <summary>
		/// Started processing
		/// </summary>
		public static readonly EventSpecial PROCESSING_BEGIN = new EventSpecial("Processing begin");
		/// <summary>
		/// Ended processing
		/// </summary>
		public static readonly EventSpecial PROCESSING_END = new EventSpecial("Processing end");

		public ProcessingEvent(EventSpecial special): base(special)
		{}
	}
}
