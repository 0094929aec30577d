/// <summary>
/// Steps of a tutorial hand. None, the value 0, is the state before any animation has finished and
/// does nothing in UpdateStep.
/// </summary>
public enum HandStates
{
	None,
	Moving,
	Releasing,
	WaitForRotation,
	Clicking,
	Waiting,
	Holding
}
