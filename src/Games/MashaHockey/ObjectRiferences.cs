namespace Games.MashaHockey
{
	/// <summary>
	/// Static registry of the hockey scene's components. Each one puts itself here in its Awake,
	/// so the others can read it from their Start.
	/// </summary>
	public static class ObjectRiferences
	{
		public static GamaeManager gamaeManager;
		public static Settings settings;
		public static SoundController soundController;
		public static ConveyorController conveyorController;
		public static PenguinController penguinController;
		public static MashaAnimationController mashaAnimationController;
		public static MashaSoundController mashaSoundController;
		public static BonusSoundsSource bonusSoundsSource;
		public static WallsSoundController wallsSoundController;
	}
}
