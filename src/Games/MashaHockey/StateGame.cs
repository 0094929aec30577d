namespace Games.MashaHockey
{
	/// <summary>
	/// States of a hockey round. TUTORIAL is first, so a fresh GamaeManager does not count as
	/// playing before GameStart shows the tutorial.
	/// </summary>
	public enum StateGame
	{
		TUTORIAL,
		READINESS,
		PRODUCE_PUCK,
		GAME,
		PAUSE,
		ENDGAME
	}
}
