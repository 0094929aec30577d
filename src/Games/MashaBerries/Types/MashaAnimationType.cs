namespace Games.MashaBerries.Types
{
	/// <summary>
	/// Masha's avatar animations. None is the "nothing playing / nothing queued" value.
	/// </summary>
	public enum MashaAnimationType
	{
		None,
		MashaFunny1,
		MashaFunny2,
		MashaFunny3,
		MashaFunny4,
		MashaIdle1,
		MashaIdle2,
		MashaIdle3,
		MashaIdle4,
		MashaSad1,
		MashaSad2,
		MashaSad3,
		MashaSad4
	}
}
