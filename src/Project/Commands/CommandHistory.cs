/*
 * A fixed-size command history whose Pop and Last return null when it is empty.
 */
using Project.Collections;

namespace Project.Commands
{
	public class CommandHistory : History<ICommand>
	{
		public CommandHistory(int size) : base(size, null)
		{
		}
	}
}
