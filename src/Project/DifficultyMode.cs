/*
 * Enum of three difficulty levels with explicit values: Easy 0, Normal 1, Hard 2.
 */
namespace Project
{
	public enum DifficultyMode
	{
		Easy = 0,
		Normal = 1,
		Hard = 2
	}
}
