/*
 * Contract with parameterless add-task and remove-task calls and a running-task query.
 */
namespace Project
{
	public interface ITaskManager
	{
		void AddTask();
		void RemoveTask();
		bool HasRunningTask();
	}
}
