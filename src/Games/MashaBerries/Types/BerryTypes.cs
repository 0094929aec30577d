namespace Games.MashaBerries.Types
{
	/// <summary>
	/// Kinds of items on the field: the berries (and the carrot) that go into jars of the same
	/// kind, and the Timer and Candy bonuses.
	/// </summary>
	public enum BerryTypes
	{
		Carrot,
		Cherry,
		Cones,
		Raspberry,
		Strawberry,
		Timer,
		Candy
	}
}
