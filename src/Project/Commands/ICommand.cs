/*
 * Interface with one parameterless Execute method that returns nothing.
 */
namespace Project.Commands
{
	public interface ICommand
	{
		void Execute();
	}
}
