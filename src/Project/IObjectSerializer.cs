/*
 * Contract that turns an object into a string and populates an existing object from one.
 */
namespace Project
{
	public interface IObjectSerializer
	{
		string SerializeObject(object obj);
		void PopulateObject(object obj, string data);
	}
}
