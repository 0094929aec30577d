/*
 * Interface that returns an ICounter for a given string name.
 */
namespace Project
{
	public interface ICountersProvider
	{
		ICounter GetCounter(string name);
	}
}
