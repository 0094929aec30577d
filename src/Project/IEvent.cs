namespace Project
{
	/// <summary>
	/// An event kept by EventManager.
	/// </summary>
	public interface IEvent
	{
	}
}
