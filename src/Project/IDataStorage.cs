/*
 * Storage contract that saves an object under a name and loads by name into an object the caller
 * passes in.
 */
namespace Project
{
	public interface IDataStorage
	{
		void SaveObjectData(string name, object obj);
		void LoadObjectData(string name, object obj);
	}
}
