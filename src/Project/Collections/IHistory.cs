/*
 * Generic contract with Clear, Push, Pop and Last over items of type T.
 */
namespace Project.Collections
{
	public interface IHistory<T>
	{
		void Clear();
		void Push(T item);
		T Pop();
		T Last();
	}
}
