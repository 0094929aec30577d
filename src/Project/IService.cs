/*
 * Service lifecycle contract: start, stop, and report the current ServiceState.
 */
namespace Project
{
	public interface IService
	{
		void StartService();
		void StopService();
		ServiceState GetState();
	}
}
