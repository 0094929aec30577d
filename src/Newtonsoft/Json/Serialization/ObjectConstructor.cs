/*
 * Generic delegate that builds an object from a params array of arguments.
 */
namespace Newtonsoft.Json.Serialization
{
	public delegate object ObjectConstructor<T>(params object[] args);
}
