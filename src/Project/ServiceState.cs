/*
 * Enum of service lifecycle states: None is zero, and Stopping is declared after Stopped.
 */
namespace Project
{
	public enum ServiceState
	{
		None,
		Starting,
		Running,
		Stopped,
		Stopping
	}
}
