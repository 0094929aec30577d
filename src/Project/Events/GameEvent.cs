namespace Project.Events
{
	/// <summary>
	/// Игровое событие
	/// </summary>
	public class GameEvent : ExtendedEvent
	{
		public GameEvent(Game game, EventSpecial special) : base(special)
		{
			Game = game;
		}
			
		public Game Game { get; private set;}

		/// <summary>
		/// Игра была начата
		/// </summary>
		public static readonly EventSpecial STARTED = new EventSpecial("Game Started");
		/// <summary>
		/// Игра была приостановлена
		/// </summary>
		public static readonly EventSpecial PAUSED = new EventSpecial("Game Paused");
		/// <summary>
		/// Игра возобновлена
		/// </summary>
		public static readonly EventSpecial RESUME = new EventSpecial("Game Resumed");
		/// <summary>
		/// Игра закончена
		/// </summary>
		public static readonly EventSpecial FINISHED = new EventSpecial("Game Finished");
		/// <summary>
		/// Игра стала доступна для игры
		/// </summary>
		public static readonly EventSpecial BECAME_AVAILABLE = new EventSpecial("Game became available to play");
		/// <summary>
		/// Изменение результата игры
		/// </summary>
		public static readonly EventSpecial RESULT_CHANGED = new EventSpecial("Game result is changed");
		
	}
}
