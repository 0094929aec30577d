/*
 * Runs a command, and does nothing when the command is null.
 */
namespace Project.Commands
{
	public class Command
	{
		public static void Execute(ICommand command)
		{
			if (command!=null) command.Execute();
		}
	}
}
