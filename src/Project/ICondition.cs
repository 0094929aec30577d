/*
 * Interface with one parameterless CheckCondition method that returns a bool.
 */
namespace Project
{
	public interface ICondition
	{
		bool CheckCondition();
	}
}
