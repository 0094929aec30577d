/*
 * Counter contract that inherits Reset from IResettable and adds Update by amount and a read-only
 * Value.
 */
namespace Project
{
	public interface ICounter : IResettable
	{
		void Update(int amount);
		int Value
		{
			get;
		}
	}
}
