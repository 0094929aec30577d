/*
 * Interface with a single parameterless Reset; ICounter extends it.
 */
namespace Project
{
	public interface IResettable
	{
		void Reset();
	}
}
