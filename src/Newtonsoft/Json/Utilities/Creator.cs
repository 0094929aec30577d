/*
 * Internal generic delegate that takes no arguments and returns a T.
 */
namespace Newtonsoft.Json.Utilities
{
	internal delegate T Creator<T>();
}
