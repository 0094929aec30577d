namespace Games.ZenvotoMusic
{
	/// <summary>
	/// States of a music round. TUTORIAL is first, so notes stay still until the round reaches
	/// GAME.
	/// </summary>
	public enum StateGame
	{
		TUTORIAL,
		READINESS,
		GAME,
		PAUSE,
		ENDGAME
	}
}
