namespace Games.ZenvotoMusic
{
	/// <summary>
	/// Static registry of the music scene's components. Each one puts itself here in its Awake;
	/// the lane buttons reach the game manager through it.
	/// </summary>
	public static class ObjectRefernces
	{
		public static GameManager gameManager;
		public static SoundsController soundsController;
		public static BonusSoundsSource bonusSoundsSource;
	}
}
