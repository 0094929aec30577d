/*
 * Internal non-generic IList that also exposes an UnderlyingCollection object for reading.
 */
using System.Collections;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedCollection : IList, ICollection, IEnumerable
	{
		object UnderlyingCollection
		{
			get;
		}
	}
}
