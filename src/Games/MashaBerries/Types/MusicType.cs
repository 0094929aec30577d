namespace Games.MashaBerries.Types
{
	/// <summary>
	/// Music tracks a game's MusicManager plays by type.
	/// </summary>
	public enum MusicType
	{
		BackgroundMusic
	}
}
