namespace Games.ZenvotoMusic
{
	/// <summary>
	/// Kind of a falling note. NOTE is first, as the default of the prefab's serialized field.
	/// </summary>
	public enum ObjType
	{
		NOTE,
		GOLD_NOTE,
		ALARM
	}
}
