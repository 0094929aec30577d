/*
 * Internal non-generic IDictionary that also exposes an UnderlyingDictionary object for reading.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedDictionary : IDictionary, ICollection, IEnumerable
	{
		object UnderlyingDictionary
		{
			get;
		}
	}
}
